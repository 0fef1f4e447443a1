using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for UniqueProductsDLView.xaml
    /// </summary>
    public partial class UniqueProductsDLView : UserControl
    {
        public UniqueProductsDLView()
        {
            InitializeComponent();
        }
    }
}
