using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsSearchFullPrinterSuccessView.xaml
    /// </summary>
    public partial class UsSearchFullPrinterSuccessView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsSearchFullPrinterSuccessView()
        {
            InitializeComponent();
        }
    }
}
