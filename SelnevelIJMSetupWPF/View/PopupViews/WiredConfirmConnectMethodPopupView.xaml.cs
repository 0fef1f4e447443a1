using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for WiredConfirmConnectMethodPopupView.xaml
    /// </summary>
    public partial class WiredConfirmConnectMethodPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public WiredConfirmConnectMethodPopupView()
        {
            InitializeComponent();
        }
    }
}
