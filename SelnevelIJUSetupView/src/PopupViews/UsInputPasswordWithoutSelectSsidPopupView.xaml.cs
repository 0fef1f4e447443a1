using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UsInputPasswordWithoutSelectSsidPopupView.xaml
    /// </summary>
    public partial class UsInputPasswordWithoutSelectSsidPopupView : UserControl
    {
        public UsInputPasswordWithoutSelectSsidPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A password box cannot be bound: what is typed goes to the view model's ApPassword by name.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            DataContext?.GetType().GetProperty("ApPassword")?.SetValue(DataContext, passwordBox.Password);
        }
    }
}
