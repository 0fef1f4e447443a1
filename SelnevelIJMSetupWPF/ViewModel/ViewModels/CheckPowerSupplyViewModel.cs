using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-1-1", wrapped by UsCheckPowerSupplyViewModel: the printer is to be unpacked and
    /// switched on. Before going on it looks at this PC's Wi-Fi adapters: with all of them disabled in Windows it
    /// gives <see cref="WifiNicState.FixedModeSetupIntroduction3_2"/> (the screen that asks to enable one comes
    /// next), else their state.
    /// </summary>
    public class CheckPowerSupplyViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CheckPowerSupplyViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            this.OpenWebManualCommand = this.RegisterCommand(
                () => connectionUseCase.OpenWebViaBrowser(WebManualType.FailPowerOn),
                nameof(this.OpenWebManualCommand),
                ViewCommandType.OpenWebManual);

            this.PreNextProcess = () =>
            {
                connectionUseCase.CheckNicState();
                return connectionUseCase.LatestWifiNicState == WifiNicState.DisabledInWindows ? WifiNicState.FixedModeSetupIntroduction3_2 : connectionUseCase.LatestWifiNicState;
            };
        }

        /// <summary>
        /// Opens the manual for a printer that does not switch on.
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
