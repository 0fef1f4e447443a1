using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsGetDeviceStatusErrorPopupView.xaml
    /// </summary>
    public partial class UsGetDeviceStatusErrorPopupView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsGetDeviceStatusErrorPopupView()
        {
            InitializeComponent();
        }
    }
}
