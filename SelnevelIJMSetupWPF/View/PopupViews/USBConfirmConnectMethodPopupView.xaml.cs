using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for USBConfirmConnectMethodPopupView.xaml
    /// </summary>
    public partial class USBConfirmConnectMethodPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public USBConfirmConnectMethodPopupView()
        {
            InitializeComponent();
        }
    }
}
