using System;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// A view model's command: records its name and kind in the screen's activity, then runs its action.
    /// </summary>
    public class CommandExecutor : ICommand
    {
        private readonly ViewModelBase owner;

        private readonly Action action;

        private readonly ViewCommandType commandType;

        private readonly bool isGuarded;

        private readonly bool isRecorded;

        private string commandName;

        /// <param name="owner">The view model that registered the command.</param>
        /// <param name="action">What the command does.</param>
        /// <param name="commandName">The recorded name; null for the name of the owner's property that holds the command.</param>
        /// <param name="commandType">The recorded kind.</param>
        /// <param name="isGuarded">Whether a click is ignored while a navigation process runs.</param>
        /// <param name="isRecorded">Whether the command is recorded in the activity history.</param>
        internal CommandExecutor(ViewModelBase owner, Action action, string commandName, ViewCommandType commandType, bool isGuarded, bool isRecorded)
        {
            this.owner = owner;
            this.action = action;
            this.commandName = commandName;
            this.commandType = commandType;
            this.isGuarded = isGuarded;
            this.isRecorded = isRecorded;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The recorded name of the command.
        /// </summary>
        public string CommandName => commandName ?? (commandName = FindPropertyName());

        /// <summary>
        /// Always true: a click that comes while the screen is busy is ignored in <see cref="Execute(object)"/>.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command from the view; a command registered with RegisterCommand ignores the
        /// click while a navigation process runs, so that a second click cannot navigate twice.
        /// </summary>
        public void Execute(object parameter)
        {
            if (isGuarded && ViewModelBase.IsBusy)
            {
                return;
            }

            Execute();
        }

        /// <summary>
        /// Records the command in the owner's activity and runs its action. A command that idles or closes the
        /// wizard (the finish screen's) is recorded as the wizard's end by the user on its last screen,
        /// <see cref="ViewCommandType.ForceTerminateOnUSetup"/>, which the wizard's close counts as a success.
        /// </summary>
        public void Execute()
        {
            if (isRecorded)
            {
                var recordedType = commandType == ViewCommandType.IdleOrClose ? ViewCommandType.ForceTerminateOnUSetup : commandType;
                ActivityHistory.AddCommand(new ViewCommand(CommandName, recordedType), owner.Activity);
            }

            action?.Invoke();
        }

        private string FindPropertyName()
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return owner.GetType().GetProperties(flags)
                .Where(property => property.PropertyType == typeof(CommandExecutor) && property.GetIndexParameters().Length == 0 && property.CanRead)
                .FirstOrDefault(property => ReferenceEquals(property.GetValue(owner), this))?.Name;
        }
    }
}
