using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-1-1", wrapped by UsCheckPowerSupplyViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CheckPowerSupplyViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CheckPowerSupplyViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
