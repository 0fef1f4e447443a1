using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-9": cableless setup failed. A PC still on the printer's network goes back to
    /// its own, and the printer is marked as not set up; Next leads to setting the printer up by the manual, the
    /// other connection command to the choice of another connection.
    /// </summary>
    public class CLSFailViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSFailViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                connectionUseCase.SetClsSuccessOrFailureToTarget(false);
                return connectionUseCase.ClsConnectionCheck() ? connectionUseCase.DisconnectClsAndReconnectAp() : ViewProcessResult.NO_OP;
            };

            this.OtherConnectIFCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFCommand), ViewCommandType.Forward);
        }

        public CommandExecutor OtherConnectIFCommand { get; set; }
    }
}
