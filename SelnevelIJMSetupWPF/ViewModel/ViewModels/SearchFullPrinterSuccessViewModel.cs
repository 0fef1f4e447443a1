using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-3-1", wrapped by UsSearchFullPrinterSuccessViewModel: the supported printers the
    /// full search found, the first one chosen, as in the LAN searches' list; the other printer command goes on to
    /// the connection choice, and a printer in cableless setup mode is confirmed in the popup (Connect sets it up
    /// cableless).
    /// </summary>
    public class SearchFullPrinterSuccessViewModel : SearchNetworkPrinterSuccessViewModelBase
    {
        private readonly IMSetupConnectionUseCase connectionUseCase;

        private string targetClsSerialNum;

        public SearchFullPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // The chosen printer, found in cableless setup mode, becomes the target and is shown in the popup.
            this.ShowCofirmPopupCommand = this.RegisterCommand(
                () =>
                {
                    this.connectionUseCase.TargetPrinter = this.SelectedPrinter;
                    this.TargetClsSerialNum = this.SelectedPrinter.SerialNumberForView;
                    this.TargetSsidName = this.connectionUseCase.CountConnectedWifiNic != 1 ? ViewModelConstants.NoItemString : this.connectionUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                    this.ShowPopupDialog(PopupType.CLSConfirmConnectPopup);
                },
                nameof(this.ShowCofirmPopupCommand),
                ViewCommandType.ShowPopup);

            this.ConnectCommand = this.RegisterCommand(
                () =>
                {
                    this.connectionUseCase.SelectedIF = ConnectAllIF.BasicWifi;
                    this.GoToNext();
                },
                nameof(this.ConnectCommand),
                ViewCommandType.ParameterLess);

            this.OtherConnectIFInPopupCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFInPopupCommand), ViewCommandType.ParameterLess);

            this.OpenWebManualInPopupCommand = this.RegisterCommand(
                () => this.connectionUseCase.OpenWebViaBrowser(WebManualType.NewWiFi, true),
                nameof(this.OpenWebManualInPopupCommand),
                ViewCommandType.OpenBrowser);
        }

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public string TargetClsSerialNum
        {
            get => this.targetClsSerialNum;
            set => this.SetProperty(ref this.targetClsSerialNum, value);
        }

        /// <summary>
        /// The Wi-Fi network the PC is on, which the printer is to join; set before the popup shows it (the USetup
        /// screen reads it and cannot be told of changes).
        /// </summary>
        public string TargetSsidName { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
