using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsFinishSetupView.xaml
    /// </summary>
    public partial class UsFinishSetupView : UserControl
    {
        public UsFinishSetupView()
        {
            InitializeComponent();
        }
    }
}
