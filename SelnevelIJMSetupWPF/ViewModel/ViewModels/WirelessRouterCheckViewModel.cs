using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-14": where the Wi-Fi router is used. Next (continue) looks at how the Wi-Fi way
    /// goes on (as <see cref="SelectIFForCommonProductsViewModel.CheckConnectionMethod"/>) and records
    /// <see cref="ContinueCommand"/>; the other connection command goes to the choice of connection. The startup
    /// gives whether the target printer is known (its own choice of connection comes then).
    /// </summary>
    public class WirelessRouterCheckViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public WirelessRouterCheckViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => connectionUseCase.TargetPrinter != null;
            this.ContinueCommand = this.RegisterInnerCommand(() => { }, nameof(this.ContinueCommand), ViewCommandType.Next);
            this.PreNextProcess = () =>
            {
                var result = SelectIFForCommonProductsViewModel.CheckConnectionMethod(connectionUseCase);
                this.ContinueCommand.Execute();
                return result;
            };
            this.OtherConnectIFCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFCommand), ViewCommandType.Forward);
        }

        /// <summary>
        /// Recorded when Next goes on with the Wi-Fi router.
        /// </summary>
        public CommandExecutor ContinueCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }
    }
}
