using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for ProcessingPopupViewForPassCheckView.xaml
    /// </summary>
    public partial class ProcessingPopupViewForPassCheckView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML file.
        /// </summary>
        public ProcessingPopupViewForPassCheckView()
        {
            InitializeComponent();
        }
    }
}
