using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for DriverInstallView.xaml
    /// </summary>
    public partial class DriverInstallView : UserControl
    {
        public DriverInstallView()
        {
            InitializeComponent();
        }
    }
}
