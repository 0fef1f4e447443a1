using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for SelectIFForWirelessView.xaml
    /// </summary>
    public partial class SelectIFForWirelessView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public SelectIFForWirelessView()
        {
            InitializeComponent();
        }
    }
}
