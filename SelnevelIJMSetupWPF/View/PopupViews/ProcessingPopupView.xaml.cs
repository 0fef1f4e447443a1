using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for ProcessingPopupView.xaml
    /// </summary>
    public partial class ProcessingPopupView : UserControl
    {
        public ProcessingPopupView()
        {
            InitializeComponent();
        }
    }
}
