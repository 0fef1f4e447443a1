using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for WebTRLManualWithSelectIFView.xaml
    /// </summary>
    public partial class WebTRLManualWithSelectIFView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public WebTRLManualWithSelectIFView()
        {
            InitializeComponent();
        }
    }
}
