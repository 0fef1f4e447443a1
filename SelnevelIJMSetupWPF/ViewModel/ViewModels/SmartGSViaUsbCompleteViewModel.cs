namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-12-6": the guided setup over USB has ended; the printer's setup is chosen
    /// (Wi-Fi or USB).
    /// </summary>
    public class SmartGSViaUsbCompleteViewModel : InitialSetupSelectionViewModelBase
    {
        public SmartGSViaUsbCompleteViewModel(object[] objectArgs)
            : base(objectArgs, false)
        {
            StartupProcess = () => GoOnOrCheckWifiSetup(false);
        }
    }
}
