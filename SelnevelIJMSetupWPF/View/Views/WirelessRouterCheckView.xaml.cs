using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for WirelessRouterCheckView.xaml
    /// </summary>
    public partial class WirelessRouterCheckView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public WirelessRouterCheckView()
        {
            InitializeComponent();
        }
    }
}
