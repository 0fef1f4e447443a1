using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SelectSsidNotConnectedPopupView.xaml
    /// </summary>
    public partial class SelectSsidNotConnectedPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public SelectSsidNotConnectedPopupView()
        {
            InitializeComponent();
        }
    }
}
