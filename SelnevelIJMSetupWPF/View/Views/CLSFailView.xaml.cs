using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for CLSFailView.xaml
    /// </summary>
    public partial class CLSFailView : UserControl
    {
        public CLSFailView()
        {
            InitializeComponent();
        }
    }
}
