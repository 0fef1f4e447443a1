using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for AutoRomUpdateNotSetView.xaml
    /// </summary>
    public partial class AutoRomUpdateNotSetView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public AutoRomUpdateNotSetView()
        {
            InitializeComponent();
        }
    }
}
