using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsDriverInstallErrorPopupView.xaml
    /// </summary>
    public partial class UsDriverInstallErrorPopupView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsDriverInstallErrorPopupView()
        {
            InitializeComponent();
        }
    }
}
