namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-10-1": reads the printer's capabilities; the result tells whether it offers the guided setup.
    /// </summary>
    public class GetDeviceCapabilityViewModel : GetDeviceStatusViewModelBase
    {
        public GetDeviceCapabilityViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () => InitialSetupUseCase.IsSupportSmartGS();
        }
    }
}
