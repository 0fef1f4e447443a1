using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-5", wrapped by UsPrinterInfoDLViewModel: downloads the catalogue of the
    /// target printer's model, then asks in a popup to connect the printer the way it was found (wireless, wired
    /// or USB). A printer found no such way goes on by itself, with whether it is now connected by USB and whether
    /// the printer's initial setup is to be shown after its cableless connection.
    /// </summary>
    public class PrinterInfoDLViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly IMSetupConnectionUseCase connectionUseCase;

        private string targetPrinterName;

        private string targetSerialNum;

        private ViewProcessResult downloadResult;

        public PrinterInfoDLViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            var onlineProcessUseCase = this.ExtractAppUseCase<IMSetupOnlineProcessUseCase>();

            this.StartupProcess = () =>
            {
                this.TargetPrinterName = this.connectionUseCase.TargetPrinter?.DeviceID;
                this.TargetSerialNum = this.connectionUseCase.TargetPrinter?.SerialNumberForView;
                this.downloadResult = onlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse();
                return this.downloadResult;
            };
            this.PreAutoNavigateProcess = () => new object[]
            {
                this.connectionUseCase.SearchUsbPrinters() == ViewProcessResult.Success && this.connectionUseCase.SetTargetPrinterAsUsb(),
                this.connectionUseCase.IsInitSetupStateViaCLSConnection,
            };

            this.ConnectByWirelessCommand = this.RegisterCommand(() => this.ConnectBy(ConnectAllIF.BasicWifi), "ConnectByWirelessCommand", ViewCommandType.Next);
            this.ConnectByWiredCommand = this.RegisterCommand(() => this.ConnectBy(ConnectAllIF.Wired), "ConnectByWiredCommand", ViewCommandType.Next);
            this.ConnectByUSBCommand = this.RegisterCommand(() => this.ConnectBy(ConnectAllIF.Usb), "ConnectByUSBCommand", ViewCommandType.Next);
            this.OtherConnectIFCommand = this.RegisterCommand(this.GoToNext, "OtherConnectIFCommand", ViewCommandType.Next);
            this.OpenWebManualInPopupCommand = this.RegisterCommand(
                () => this.connectionUseCase.OpenWebViaBrowser(WebManualType.WEPWarning), "OpenWebManualInPopupCommand", ViewCommandType.OpenWebManual);
        }

        /// <summary>
        /// The target printer's model, shown in the popups.
        /// </summary>
        public string TargetPrinterName
        {
            get => this.targetPrinterName;
            set => this.SetProperty(ref this.targetPrinterName, value);
        }

        /// <summary>
        /// The target printer's serial number, shown in the popups.
        /// </summary>
        public string TargetSerialNum
        {
            get => this.targetSerialNum;
            set => this.SetProperty(ref this.targetSerialNum, value);
        }

        public CommandExecutor ConnectByWirelessCommand { get; set; }

        public CommandExecutor ConnectByUSBCommand { get; set; }

        public CommandExecutor ConnectByWiredCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Shows the download error popup (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor ShowErrorPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.OnNavigateShowPopupIfNeeded();
        }

        /// <summary>
        /// After the download: its error popup when it failed, else the popup of the way the printer was found,
        /// else on by itself.
        /// </summary>
        public void OnNavigateShowPopupIfNeeded()
        {
            var printer = this.connectionUseCase.TargetPrinter;
            if (this.downloadResult != ViewProcessResult.Success)
            {
                this.ShowErrorPopupCommand?.Execute();
            }
            else if (printer?.IsWifiInfraConnected == true)
            {
                this.ShowPopupDialog(PopupType.WirelessConfirmConnectMethodPopup);
            }
            else if (printer?.IsWiredLanConnected == true)
            {
                this.ShowPopupDialog(PopupType.WiredConfirmConnectMethodPopup);
            }
            else if (printer?.IsUsbConnected == true)
            {
                this.ShowPopupDialog(PopupType.USBConfirmConnectMethodPopup);
            }
            else
            {
                this.AutoNavigateCommand.Execute();
            }
        }

        private void ConnectBy(ConnectAllIF connectIF)
        {
            this.connectionUseCase.SelectedIF = connectIF;
            this.GoToNext();
        }
    }
}
