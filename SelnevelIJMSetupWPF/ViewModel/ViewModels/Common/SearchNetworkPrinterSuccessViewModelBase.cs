using System.Collections.ObjectModel;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// The view model of screens "2-3-2" and "2-3-3", wrapped by UsSearchNetworkPrinterSuccessViewModelBase: the
    /// supported printers the Wi-Fi or wired LAN search found, the first one chosen. The USetup screen gives the
    /// Next button and the manual; the other printer command tells that the printer is not in the list.
    /// </summary>
    public class SearchNetworkPrinterSuccessViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private IMSetupPrinter selectedPrinter;

        public SearchNetworkPrinterSuccessViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.ListedPrinters = new ObservableCollection<IMSetupPrinter>(connectionUseCase.DetectedAllPrinters.Where(p => !p.IsUnsupported));
            this.SelectedPrinter = this.ListedPrinters.FirstOrDefault();
            this.OtherPrinterCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherPrinterCommand), ViewCommandType.Forward);
        }

        public ObservableCollection<IMSetupPrinter> ListedPrinters { get; set; }

        public IMSetupPrinter SelectedPrinter
        {
            get => this.selectedPrinter;
            set => this.SetProperty(ref this.selectedPrinter, value);
        }

        /// <summary>
        /// Given by the USetup screen.
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        public CommandExecutor OtherPrinterCommand { get; set; }

        /// <summary>
        /// Given by the USetup screen.
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
