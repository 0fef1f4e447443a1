using System.Windows.Controls;

namespace Selnevel.IJ.MSetup.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for QueueCreatingView.xaml
    /// </summary>
    public partial class QueueCreatingView : UserControl
    {
        public QueueCreatingView()
        {
            InitializeComponent();
        }
    }
}
