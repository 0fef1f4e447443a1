using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsDownloadErrorPopupView.xaml
    /// </summary>
    public partial class UsDownloadErrorPopupView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsDownloadErrorPopupView()
        {
            InitializeComponent();
        }
    }
}
