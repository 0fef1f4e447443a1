using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for CLSSearchPrinterAfterChangePCSsidView.xaml
    /// </summary>
    public partial class CLSSearchPrinterAfterChangePCSsidView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML file.
        /// </summary>
        public CLSSearchPrinterAfterChangePCSsidView()
        {
            InitializeComponent();
        }
    }
}
