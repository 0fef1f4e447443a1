namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-6": reads what follows the printer's setup: [0] whether its automatic firmware
    /// update is still to be set, [1] whether its initial setup is completed, [2] whether the head alignment guide is
    /// shown (the guided setup ran).
    /// </summary>
    public class GetDeviceStatusForAutoRomUpdateViewModel : GetDeviceStatusViewModelBase
    {
        public GetDeviceStatusForAutoRomUpdateViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () => new object[]
            {
                InitialSetupUseCase.IsNeedSettingAutoRomUpdate() == true,
                InitialSetupUseCase.IsPrinterInitialSetup() == false,
                InitialSetupUseCase.IsSmartGSExecuted,
            };
        }
    }
}
