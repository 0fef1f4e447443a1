namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-5": after the second notice, with its box left unticked: asks the printer again
    /// whether an error stops its setup (true: the second notice again).
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOffViewModel : GetDeviceStatusViewModelBase
    {
        public GetDeviceStatusAfterSecondCheckOffViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () => InitialSetupUseCase.IsNotifyDeviceError(false);
        }
    }
}
