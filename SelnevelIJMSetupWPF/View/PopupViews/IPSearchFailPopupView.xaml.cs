using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for IPSearchFailPopupView.xaml
    /// </summary>
    public partial class IPSearchFailPopupView : UserControl
    {
        /// <summary>
        /// Only loads the layout defined in the matching XAML.
        /// </summary>
        public IPSearchFailPopupView()
        {
            InitializeComponent();
        }
    }
}
