using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SelectSsid5GHzPopupView.xaml
    /// </summary>
    public partial class SelectSsid5GHzPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public SelectSsid5GHzPopupView()
        {
            InitializeComponent();
        }
    }
}
