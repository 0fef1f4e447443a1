using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for NicDiablePopupView.xaml
    /// </summary>
    public partial class NicDiablePopupView : UserControl
    {
        public NicDiablePopupView()
        {
            InitializeComponent();
        }
    }
}
