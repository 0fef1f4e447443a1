using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for ArrivalErrorNotifySecondView.xaml
    /// </summary>
    public partial class ArrivalErrorNotifySecondView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public ArrivalErrorNotifySecondView()
        {
            InitializeComponent();
        }
    }
}
