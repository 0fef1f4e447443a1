using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-4-1": downloads the guided setup's contents when the printer is in a state the guided
    /// setup follows; Success when they were read.
    /// </summary>
    public class SmartGSDownloadViewModel : GetDeviceStatusViewModelBase
    {
        public SmartGSDownloadViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            StartupProcess = () => InitialSetupUseCase.IsDoSmartGS() ? InitialSetupUseCase.ExecuteSmartGSDLProcess() : ViewProcessResult.Failure;
        }
    }
}
