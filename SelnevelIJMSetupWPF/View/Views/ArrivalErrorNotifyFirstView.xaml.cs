using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for ArrivalErrorNotifyFirstView.xaml
    /// </summary>
    public partial class ArrivalErrorNotifyFirstView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public ArrivalErrorNotifyFirstView()
        {
            InitializeComponent();
        }
    }
}
