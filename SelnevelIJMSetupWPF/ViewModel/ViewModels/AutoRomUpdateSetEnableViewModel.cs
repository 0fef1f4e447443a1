namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-8": turns the printer's automatic firmware update on; the result tells whether the head
    /// alignment guide is shown (the guided setup ran).
    /// </summary>
    public class AutoRomUpdateSetEnableViewModel : GetDeviceStatusViewModelBase
    {
        public AutoRomUpdateSetEnableViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () =>
            {
                InitialSetupUseCase.SetAutoRomUpdate(true);
                return InitialSetupUseCase.IsSmartGSExecuted;
            };
        }
    }
}
