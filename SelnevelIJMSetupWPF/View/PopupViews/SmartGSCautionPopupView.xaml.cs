using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SmartGSCautionPopupView.xaml
    /// </summary>
    public partial class SmartGSCautionPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public SmartGSCautionPopupView()
        {
            InitializeComponent();
        }
    }
}
