using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for SearchFullPrinterView.xaml
    /// </summary>
    public partial class SearchFullPrinterView : UserControl
    {
        public SearchFullPrinterView()
        {
            InitializeComponent();
        }
    }
}
