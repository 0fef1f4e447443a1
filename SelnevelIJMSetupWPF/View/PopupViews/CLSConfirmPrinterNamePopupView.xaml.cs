using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for CLSConfirmPrinterNamePopupView.xaml
    /// </summary>
    public partial class CLSConfirmPrinterNamePopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public CLSConfirmPrinterNamePopupView()
        {
            InitializeComponent();
        }
    }
}
