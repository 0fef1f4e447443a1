using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsWCKeyPushInstructionView.xaml
    /// </summary>
    public partial class UsWCKeyPushInstructionView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout from the XAML; the control is empty before it.
        /// </summary>
        public UsWCKeyPushInstructionView()
        {
            InitializeComponent();
        }
    }
}
