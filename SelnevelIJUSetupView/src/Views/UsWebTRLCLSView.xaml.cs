using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsWebTRLCLSView.xaml
    /// </summary>
    public partial class UsWebTRLCLSView : UserControl
    {
        public UsWebTRLCLSView()
        {
            InitializeComponent();
        }
    }
}
