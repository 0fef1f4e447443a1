using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-9-2", wrapped by UsSearchPrinterWithIPAddressViewModel: searches the printer
    /// at the address entered. A printer found becomes the target printer and its network connection the one the
    /// driver is installed for; whether it is supported decides what the wrapping screen does. The popups (not
    /// found, unsupported) offer to enter the address again.
    /// </summary>
    public class SearchPrinterWithIPAddressViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private ObservableCollection<IMSetupPrinter> searchededPrinters = new ObservableCollection<IMSetupPrinter>();

        private bool isSupportPrinterDetected;

        private bool isUnsupportPrinterDetected;

        public SearchPrinterWithIPAddressViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                var result = connectionUseCase.SearchTargetPrinterByIpAddress(connectionUseCase.IPSearchInfo);
                var printer = result == ViewProcessResult.Success ? connectionUseCase.TargetPrinter : null;
                this.SearchededPrinters = new ObservableCollection<IMSetupPrinter>(printer != null ? new[] { printer } : new IMSetupPrinter[0]);
                this.IsSupportPrinterDetected = printer?.IsUnsupported == false;
                this.IsUnsupportPrinterDetected = printer?.IsUnsupported == true;
                if (this.IsSupportPrinterDetected)
                {
                    connectionUseCase.SaveStorageIPSearchPrinterForStep3();
                }

                return result;
            };

            this.ShowPopupCommand = this.RegisterCommand(
                () => this.ShowPopupDialog(PopupType.ConnectionFailPopup), "ShowPopupCommand", ViewCommandType.ShowPopup);
            this.ShowPopupCommandUnsupported = this.RegisterCommand(
                () => this.ShowPopupDialog(PopupType.InputIPAddressPopup), "ShowPopupCommandUnsupported", ViewCommandType.ShowPopup);
            this.OpenWebManualCommand = this.RegisterCommand(
                () => connectionUseCase.OpenWebViaBrowser(WebManualType.AutoIP_error), "OpenWebManualCommand", ViewCommandType.OpenWebManual);
            this.SearchAgainCommand = this.RegisterCommand(this.GoToNext, "SearchAgainCommand", ViewCommandType.Next);
        }

        /// <summary>
        /// Shows the popup of a printer not found.
        /// </summary>
        public CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>
        /// Shows the popup of an unsupported printer.
        /// </summary>
        public CommandExecutor ShowPopupCommandUnsupported { get; set; }

        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Goes back to the address input.
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        public ObservableCollection<IMSetupPrinter> SearchededPrinters
        {
            get => this.searchededPrinters;
            set => this.SetProperty(ref this.searchededPrinters, value);
        }

        public bool IsSupportPrinterDetected
        {
            get => this.isSupportPrinterDetected;
            set => this.SetProperty(ref this.isSupportPrinterDetected, value);
        }

        public bool IsUnsupportPrinterDetected
        {
            get => this.isUnsupportPrinterDetected;
            set => this.SetProperty(ref this.isUnsupportPrinterDetected, value);
        }
    }
}
