using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for CheckPowerSupplyView.xaml
    /// </summary>
    public partial class CheckPowerSupplyView : UserControl
    {
        public CheckPowerSupplyView()
        {
            InitializeComponent();
        }
    }
}
