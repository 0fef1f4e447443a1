using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for CheckChangePCSsidPopupView.xaml
    /// </summary>
    public partial class CheckChangePCSsidPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public CheckChangePCSsidPopupView()
        {
            InitializeComponent();
        }
    }
}
