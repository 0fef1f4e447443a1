namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-1": after the driver, asks the printer whether an error stops its setup (true: the first
    /// notice follows).
    /// </summary>
    public class GetDeviceStatusFirstViewModel : GetDeviceStatusViewModelBase
    {
        public GetDeviceStatusFirstViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () => InitialSetupUseCase.IsNotifyDeviceError(false);
        }
    }
}
