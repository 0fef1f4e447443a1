using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsConfirmNWSetupPopupView.xaml
    /// </summary>
    public partial class UsConfirmNWSetupPopupView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsConfirmNWSetupPopupView()
        {
            InitializeComponent();
        }
    }
}
