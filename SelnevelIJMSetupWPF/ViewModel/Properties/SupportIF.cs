using System.Windows.Input;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// A connection method the printer supports, as the interface selection screen offers it.
    /// </summary>
    public class SupportIF
    {
        public SupportIF(string title, ICommand command)
        {
            Title = title;
            Command = command;
        }

        /// <summary>
        /// The text of the choice.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// What choosing it does.
        /// </summary>
        public ICommand Command { get; }
    }
}
