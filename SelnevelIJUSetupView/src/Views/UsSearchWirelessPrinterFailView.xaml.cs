using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsSearchWirelessPrinterFailView.xaml
    /// </summary>
    public partial class UsSearchWirelessPrinterFailView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsSearchWirelessPrinterFailView()
        {
            InitializeComponent();
        }
    }
}
