using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-2": the choice of connection when the printer's model is not known. USB is
    /// <see cref="ViewModelBase.InnerGotoNextCommand"/>; the startup looks at how the Wi-Fi way could go on (see
    /// <see cref="CheckConnectionMethod"/>), for the route after Wi-Fi.
    /// </summary>
    public class SelectIFForCommonProductsViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SelectIFForCommonProductsViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => CheckConnectionMethod(connectionUseCase);
            this.SelectWifiIfInnerCommand = this.RegisterCommand(this.GoToNext, nameof(this.SelectWifiIfInnerCommand), ViewCommandType.Next);
            this.SelectWiredIfInnerCommand = this.RegisterCommand(this.GoToNext, nameof(this.SelectWiredIfInnerCommand), ViewCommandType.Next);
            this.IPSearchButtonCommand = this.RegisterCommand(this.GoToNext, nameof(this.IPSearchButtonCommand), ViewCommandType.Next);
        }

        /// <summary>
        /// Wi-Fi.
        /// </summary>
        public CommandExecutor SelectWifiIfInnerCommand { get; set; }

        /// <summary>
        /// Wired LAN.
        /// </summary>
        public CommandExecutor SelectWiredIfInnerCommand { get; set; }

        /// <summary>
        /// Search by IP address.
        /// </summary>
        public CommandExecutor IPSearchButtonCommand { get; set; }

        /// <summary>
        /// How a Wi-Fi connection could go on from this PC: [0] <see cref="AppCLSInductionResult.ExecuteQuickSetup"/>
        /// when cableless setup can run, <see cref="AppCLSInductionResult.UnsupportNic"/> when this PC's network
        /// adapters cannot run it, else the check's result; [1] whether the PC is on a Wi-Fi network; [2] whether
        /// the user is an administrator; [3] the state of the PC's Wi-Fi adapters.
        /// </summary>
        internal static object[] CheckConnectionMethod(IMSetupConnectionUseCase connectionUseCase)
        {
            connectionUseCase.CheckNicState();
            var inductionResult = connectionUseCase.IsInductionToCLSAfterSelectIF();
            return new object[]
            {
                inductionResult == AppCLSInductionResult.Success ? AppCLSInductionResult.ExecuteQuickSetup
                    : inductionResult == AppCLSInductionResult.Failure ? AppCLSInductionResult.UnsupportNic : inductionResult,
                connectionUseCase.LatestWifiNicState == WifiNicState.Connected,
                connectionUseCase.IsAdminAccount(),
                connectionUseCase.LatestWifiNicState,
            };
        }
    }
}
