using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-12-2": downloads the guided setup's contents for the printer in its setup
    /// state and goes on to the guided setup; without them the printer's setup is chosen (Wi-Fi or USB).
    /// </summary>
    public class SmartGSViaUsbDownloadViewModel : InitialSetupSelectionViewModelBase
    {
        public SmartGSViaUsbDownloadViewModel(object[] objectArgs)
            : base(objectArgs, true)
        {
            StartupProcess = () => GoOnOrCheckWifiSetup(InitialSetupUseCase.IsDoSmartGS() && InitialSetupUseCase.ExecuteSmartGSDLProcess() == ViewProcessResult.Success);
        }
    }
}
