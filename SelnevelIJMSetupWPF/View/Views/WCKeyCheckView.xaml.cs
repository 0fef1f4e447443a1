using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for WCKeyCheckView.xaml
    /// </summary>
    public partial class WCKeyCheckView : UserControl
    {
        public WCKeyCheckView()
        {
            InitializeComponent();
        }
    }
}
