using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-8-5": the wireless LAN manual, reached from the choice of a connection, to
    /// which Back returns.
    /// </summary>
    public class WebTRLManualWithBackButtonViewModel : WebTRLManualViewModel
    {
        public WebTRLManualWithBackButtonViewModel(object[] objectArgs)
            : base(objectArgs, WebManualType.TransferWLANFail)
        {
        }
    }
}
