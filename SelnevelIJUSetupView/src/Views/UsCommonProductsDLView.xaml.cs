using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsCommonProductsDLView.xaml
    /// </summary>
    public partial class UsCommonProductsDLView : UserControl
    {
        public UsCommonProductsDLView()
        {
            InitializeComponent();
        }
    }
}
