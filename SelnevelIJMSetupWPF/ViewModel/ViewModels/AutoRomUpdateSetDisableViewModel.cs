namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-9": turns the printer's automatic firmware update off; the result tells whether the head
    /// alignment guide is shown (the guided setup ran).
    /// </summary>
    public class AutoRomUpdateSetDisableViewModel : GetDeviceStatusViewModelBase
    {
        public AutoRomUpdateSetDisableViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () =>
            {
                InitialSetupUseCase.SetAutoRomUpdate(false);
                return InitialSetupUseCase.IsSmartGSExecuted;
            };
        }
    }
}
