using System.Windows;
using System.Windows.Controls;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.USetup.View.MyUserControl
{
    /// <summary>
    /// One choice of the interface selection screen: a button with the choice's text that runs its command.
    /// </summary>
    public class UsSelectIFControl : UserControl
    {
        public UsSelectIFControl(SupportIF supportIF)
        {
            Content = new Button
            {
                Content = supportIF.Title,
                Command = supportIF.Command,
                MinWidth = 239d,
                Margin = new Thickness(0, 8, 0, 8),
                Padding = new Thickness(16, 8, 16, 8),
            };
        }
    }
}
