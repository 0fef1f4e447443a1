namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-5": after the second notice, with its box ticked to go on regardless: reads the
    /// printer's state without looking for its errors.
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOnViewModel : GetDeviceStatusViewModelBase
    {
        public GetDeviceStatusAfterSecondCheckOnViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () => InitialSetupUseCase.IsNotifyDeviceError(true);
        }
    }
}
