using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-3": the choice of Wi-Fi way for the target printer, through the Wi-Fi router
    /// (<see cref="SelectInfraInnerCommand"/>) or directly (<see cref="ViewModelBase.InnerGotoNextCommand"/>). The
    /// startup gives [whether the printer is on the Wi-Fi network].
    /// </summary>
    public class SelectIFForWirelessViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SelectIFForWirelessViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => new object[] { connectionUseCase.TargetPrinter?.IsWifiInfraConnected == true };
            this.SelectInfraInnerCommand = this.RegisterCommand(this.GoToNext, nameof(this.SelectInfraInnerCommand), ViewCommandType.Next);
        }

        /// <summary>
        /// Through the Wi-Fi router.
        /// </summary>
        public CommandExecutor SelectInfraInnerCommand { get; set; }
    }
}
