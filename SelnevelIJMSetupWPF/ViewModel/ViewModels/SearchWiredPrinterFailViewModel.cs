namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-4-2", wrapped by UsSearchWiredPrinterFailViewModel: the printer was not found on
    /// the wired LAN; as the Wi-Fi one (its route navigator leads to the wired LAN's manual).
    /// </summary>
    public class SearchWiredPrinterFailViewModel : SearchWirelessPrinterFailViewModel
    {
        public SearchWiredPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
