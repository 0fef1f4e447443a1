using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for CLSConfirmConnectPopupView.xaml
    /// </summary>
    public partial class CLSConfirmConnectPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public CLSConfirmConnectPopupView()
        {
            InitializeComponent();
        }
    }
}
