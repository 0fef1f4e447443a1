using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsConnectionFailPopupView.xaml
    /// </summary>
    public partial class UsConnectionFailPopupView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsConnectionFailPopupView()
        {
            InitializeComponent();
        }
    }
}
