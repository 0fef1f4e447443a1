using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for WebTRLManualView.xaml
    /// </summary>
    public partial class WebTRLManualView : UserControl
    {
        public WebTRLManualView()
        {
            InitializeComponent();
        }
    }
}
