using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for InitialSetupSelectionView.xaml
    /// </summary>
    public partial class InitialSetupSelectionView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public InitialSetupSelectionView()
        {
            InitializeComponent();
        }
    }
}
