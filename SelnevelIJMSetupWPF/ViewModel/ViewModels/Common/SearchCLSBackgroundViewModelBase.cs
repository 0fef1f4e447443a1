using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// The view model of screens "2-8-2" and "2-8-3", wrapped by UsSearchCLSBackgroundViewModelBase, whose screens
    /// look for the printer in cableless setup mode in their startup (DetectedClsPrinter): the printer found is
    /// shown for the user to confirm, and connected (ConnectCommand), or another printer (ConnectOtherPrinterCommand)
    /// or another connection (OtherConnectIFInPopupCommand) is chosen.
    /// </summary>
    public class SearchCLSBackgroundViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly IMSetupConnectionUseCase connectionUseCase;

        public SearchCLSBackgroundViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // A printer not known before is confirmed by its name, a known one with the network it is to join.
            this.ShowCofirmPopupCommand = this.RegisterCommand(() =>
            {
                this.TargetClsPrinterName = this.DetectedClsPrinter.DeviceID;
                this.TargetClsSerialNum = this.DetectedClsPrinter.SerialNumberForView;
                this.TargetSsidName = this.connectionUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                this.ShowPopupDialog(this.connectionUseCase.TargetPrinter == null ? PopupType.CLSConfirmPrinterNamePopup : PopupType.CLSConfirmConnectPopup);
            }, nameof(this.ShowCofirmPopupCommand), ViewCommandType.ShowPopup);

            // The known printer goes on to cableless setup; a printer not known before is taken as the target
            // first (SetTargetAndConnectCommand).
            this.ConnectCommand = this.RegisterCommand(() =>
            {
                if (this.connectionUseCase.TargetPrinter == null)
                {
                    this.SetTargetAndConnectCommand.Execute();
                    return;
                }

                this.connectionUseCase.TargetPrinter = this.DetectedClsPrinter;
                this.GoToNext();
            }, nameof(this.ConnectCommand), ViewCommandType.Forward);

            this.SetTargetAndConnectCommand = this.RegisterCommand(() =>
            {
                this.connectionUseCase.TargetPrinter = this.DetectedClsPrinter;
                this.GoToNext();
            }, nameof(this.SetTargetAndConnectCommand), ViewCommandType.Forward);

            this.ConnectOtherPrinterCommand = this.RegisterCommand(this.GoToNext, nameof(this.ConnectOtherPrinterCommand), ViewCommandType.Forward);
            this.OtherConnectIFInPopupCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFInPopupCommand), ViewCommandType.Forward);
            this.OpenWebManualInPopupCommand = this.RegisterCommand(() => this.connectionUseCase.OpenWebViaBrowser(WebManualType.NewWiFi, true),
                nameof(this.OpenWebManualInPopupCommand), ViewCommandType.OpenBrowser);

            // The search stops, and the printer is set up another way.
            this.AlternativeMethodCommand = this.RegisterCommand(() =>
            {
                this.OnStartupCancelToken?.Cancel();
                this.GoToNext();
            }, nameof(this.AlternativeMethodCommand), ViewCommandType.Forward);
        }

        public bool IsMessageboxShow { get; set; }

        public CommandExecutor AlternativeMethodCommand { get; set; }

        // The popup's texts: set before it shows them, without a change notice (the wrapper's are read-only).
        public string TargetClsPrinterName { get; set; }

        public string TargetClsSerialNum { get; set; }

        public string TargetSsidName { get; set; }

        /// <summary>
        /// The printer found in cableless setup mode, or null.
        /// </summary>
        public IMSetupPrinter DetectedClsPrinter { get; set; }

        public CommandExecutor SetTargetAndConnectCommand { get; set; }

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor ConnectOtherPrinterCommand { get; set; }

        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.DetectedClsPrinter != null && !this.IsStartupCancelledOrDisposed())
            {
                this.ShowCofirmPopupCommand.Execute();
            }
        }
    }
}
