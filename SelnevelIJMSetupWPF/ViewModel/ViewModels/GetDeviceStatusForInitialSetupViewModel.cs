namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-12-1": reads whether the printer still needs its initial setup. One that does
    /// goes on to the guided setup over USB; otherwise the printer's setup is chosen (Wi-Fi or USB).
    /// </summary>
    public class GetDeviceStatusForInitialSetupViewModel : InitialSetupSelectionViewModelBase
    {
        public GetDeviceStatusForInitialSetupViewModel(object[] objectArgs)
            : base(objectArgs, true)
        {
            StartupProcess = () => GoOnOrCheckWifiSetup(InitialSetupUseCase.IsPrinterInitialSetup() == true);
        }
    }
}
