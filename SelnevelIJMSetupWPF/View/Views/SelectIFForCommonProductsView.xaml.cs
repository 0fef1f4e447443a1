using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for SelectIFForCommonProductsView.xaml
    /// </summary>
    public partial class SelectIFForCommonProductsView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public SelectIFForCommonProductsView()
        {
            InitializeComponent();
        }
    }
}
