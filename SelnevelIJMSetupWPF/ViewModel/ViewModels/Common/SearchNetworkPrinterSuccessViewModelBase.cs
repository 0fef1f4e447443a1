using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// The view model of screens "2-3-2" and "2-3-3", wrapped by UsSearchNetworkPrinterSuccessViewModelBase.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchNetworkPrinterSuccessViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchNetworkPrinterSuccessViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public ObservableCollection<IMSetupPrinter> ListedPrinters { get; set; }

        public IMSetupPrinter SelectedPrinter { get; set; }

        public CommandExecutor NextButtonCommand { get; set; }

        public CommandExecutor OtherPrinterCommand { get; set; }

        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
