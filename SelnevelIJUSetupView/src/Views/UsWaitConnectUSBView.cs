/*
 * Puts keyboard focus on manualButton once the view has loaded, so keyboard input goes to that
 * button first.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsWaitConnectUSBView.xaml
    /// </summary>
    public partial class UsWaitConnectUSBView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public UsWaitConnectUSBView()
        {
            InitializeComponent();            
            // Focus is set in Loaded rather than in the constructor because an element must be in
            // a loaded visual tree to take keyboard focus.
            Loaded += WaitConnectUSBView_Loaded;
        }

        private void WaitConnectUSBView_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.Keyboard.Focus(manualButton);           
        }
    }
}
