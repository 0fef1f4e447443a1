using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for WiFiInfraInductionPopupView.xaml
    /// </summary>
    public partial class WiFiInfraInductionPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public WiFiInfraInductionPopupView()
        {
            InitializeComponent();
        }
    }
}
