using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-8-6": the wired LAN manual; Next looks for the printer on the wired LAN.
    /// </summary>
    public class WebTRLWiredViewModel : WebTRLManualViewModel
    {
        public WebTRLWiredViewModel(object[] objectArgs)
            : base(objectArgs, WebManualType.TransferWiredFail)
        {
        }
    }
}
