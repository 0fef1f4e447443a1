using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-9-2", wrapped by UsSearchPrinterWithIPAddressViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchPrinterWithIPAddressViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchPrinterWithIPAddressViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor ShowPopupCommand { get; set; }

        public CommandExecutor ShowPopupCommandUnsupported { get; set; }

        public CommandExecutor OpenWebManualCommand { get; set; }

        public CommandExecutor SearchAgainCommand { get; set; }

        public ObservableCollection<IMSetupPrinter> SearchededPrinters { get; set; }

        public bool IsSupportPrinterDetected { get; set; }

        public bool IsUnsupportPrinterDetected { get; set; }
    }
}
