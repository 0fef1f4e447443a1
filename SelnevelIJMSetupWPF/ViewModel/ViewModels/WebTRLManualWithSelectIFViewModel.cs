using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-8-8": the wireless LAN manual, with the choice of another connection.
    /// </summary>
    public class WebTRLManualWithSelectIFViewModel : WebTRLManualViewModel
    {
        public WebTRLManualWithSelectIFViewModel(object[] objectArgs)
            : base(objectArgs, WebManualType.TransferWLANFail)
        {
            this.OtherConnectIFCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFCommand), ViewCommandType.Forward);
        }

        public CommandExecutor OtherConnectIFCommand { get; set; }
    }
}
