using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for WebTRLManualWithBackButtonView.xaml
    /// </summary>
    public partial class WebTRLManualWithBackButtonView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public WebTRLManualWithBackButtonView()
        {
            InitializeComponent();
        }
    }
}
