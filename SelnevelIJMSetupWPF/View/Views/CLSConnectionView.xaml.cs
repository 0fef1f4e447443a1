using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for CLSConnectionView.xaml
    /// </summary>
    public partial class CLSConnectionView : UserControl
    {
        public CLSConnectionView()
        {
            InitializeComponent();
        }
    }
}
