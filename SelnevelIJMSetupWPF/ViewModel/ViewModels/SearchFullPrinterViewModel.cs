using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-2-1", wrapped by UsSearchFullPrinterViewModel: searches every printer (LAN, USB,
    /// cableless) and access point. The startup gives [search result, whether a supported printer was found]. A
    /// single printer in cableless setup mode is offered in the confirm popup: Connect sets it up cableless, the
    /// other button goes on without.
    /// </summary>
    public class SearchFullPrinterViewModel : ShowUnsupportMessageBoxViewModelBase
    {
        private string targetClsPrinterName;

        private string targetClsSerialNum;

        private string targetSsidName;

        public SearchFullPrinterViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                var result = this.ConnectionUseCase.SearchAllPrintersAndAps(this.OnStartupCancelToken);
                return new object[] { result, this.ConnectionUseCase.DetectedAllPrinters.Any(p => !p.IsUnsupported) };
            };

            // The printer found in cableless setup mode becomes the target and is shown in the popup.
            this.ShowCofirmPopupCommand = this.RegisterCommand(
                () =>
                {
                    var printer = this.ConnectionUseCase.DetectedAllPrinters.First(p => p.IsDetectedAsClsPrinter && !p.IsUnsupported);
                    this.ConnectionUseCase.TargetPrinter = printer;
                    this.DetectedClsDevID.UpdateByValue(printer.DeviceID);
                    this.TargetClsPrinterName = printer.DeviceID;
                    this.TargetClsSerialNum = printer.SerialNumberForView;
                    this.TargetSsidName = this.ConnectionUseCase.CountConnectedWifiNic != 1 ? ViewModelConstants.NoItemString : this.ConnectionUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                    this.ShowPopupDialog(PopupType.CLSConfirmConnectPopup);
                },
                nameof(this.ShowCofirmPopupCommand),
                ViewCommandType.ShowPopup);

            this.ConnectCommand = this.RegisterCommand(
                () =>
                {
                    this.ConnectionUseCase.SelectedIF = ConnectAllIF.BasicWifi;
                    this.GoToNext();
                },
                nameof(this.ConnectCommand),
                ViewCommandType.ParameterLess);

            this.OtherConnectIFInPopupCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFInPopupCommand), ViewCommandType.ParameterLess);

            this.OpenWebManualInPopupCommand = this.RegisterCommand(
                () => this.ConnectionUseCase.OpenWebViaBrowser(WebManualType.NewWiFi, true),
                nameof(this.OpenWebManualInPopupCommand),
                ViewCommandType.OpenBrowser);
        }

        /// <summary>
        /// The model of the printer found in cableless setup mode.
        /// </summary>
        public IUsageInfo DetectedClsDevID { get; set; } = new UsageInfo(nameof(DetectedClsDevID));

        public string TargetClsPrinterName
        {
            get => this.targetClsPrinterName;
            set => this.SetProperty(ref this.targetClsPrinterName, value);
        }

        public string TargetClsSerialNum
        {
            get => this.targetClsSerialNum;
            set => this.SetProperty(ref this.targetClsSerialNum, value);
        }

        /// <summary>
        /// The Wi-Fi network the PC is on, which the printer is to join.
        /// </summary>
        public string TargetSsidName
        {
            get => this.targetSsidName;
            set => this.SetProperty(ref this.targetSsidName, value);
        }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Connect in the popup: the printer is set up cableless over Wi-Fi.
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// The other button of the popup: on without cableless setup.
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
