using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsSetupCancelPopupView.xaml
    /// </summary>
    public partial class UsSetupCancelPopupView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsSetupCancelPopupView()
        {
            InitializeComponent();
        }
    }
}
