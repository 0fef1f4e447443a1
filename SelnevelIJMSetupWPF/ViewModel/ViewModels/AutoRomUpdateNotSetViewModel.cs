using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-7": asks whether the printer updates its firmware by itself; the choice
    /// goes to the screen that sets it.
    /// </summary>
    public class AutoRomUpdateNotSetViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public AutoRomUpdateNotSetViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            SetEnableCommand = RegisterCommand(GoToNext, nameof(SetEnableCommand), ViewCommandType.Forward);
            SetDisableCommand = RegisterCommand(GoToNext, nameof(SetDisableCommand), ViewCommandType.Forward);
        }

        public CommandExecutor SetEnableCommand { get; set; }

        public CommandExecutor SetDisableCommand { get; set; }
    }
}
