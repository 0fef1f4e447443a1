using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SelectSsidApSearchPopupView.xaml
    /// </summary>
    public partial class SelectSsidApSearchPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public SelectSsidApSearchPopupView()
        {
            InitializeComponent();
        }
    }
}
