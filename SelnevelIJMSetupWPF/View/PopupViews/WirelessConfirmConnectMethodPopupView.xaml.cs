using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for WirelessConfirmConnectMethodPopupView.xaml
    /// </summary>
    public partial class WirelessConfirmConnectMethodPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML file.
        /// </summary>
        public WirelessConfirmConnectMethodPopupView()
        {
            InitializeComponent();
        }
    }
}
