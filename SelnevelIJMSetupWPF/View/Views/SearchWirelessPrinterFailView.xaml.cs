using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for SearchWirelessPrinterFailView.xaml
    /// </summary>
    public partial class SearchWirelessPrinterFailView : UserControl
    {
        public SearchWirelessPrinterFailView()
        {
            InitializeComponent();
        }
    }
}
