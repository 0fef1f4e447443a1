using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for InputIPAddressView.xaml
    /// </summary>
    public partial class InputIPAddressView : UserControl
    {
        public InputIPAddressView()
        {
            InitializeComponent();
        }
    }
}
