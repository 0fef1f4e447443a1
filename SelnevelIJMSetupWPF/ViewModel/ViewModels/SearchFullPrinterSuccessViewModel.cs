using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-3-1", wrapped by UsSearchFullPrinterSuccessViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchFullPrinterSuccessViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchFullPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public string TargetClsSerialNum { get; set; }

        public string TargetSsidName { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public ObservableCollection<IMSetupPrinter> ListedPrinters { get; set; }

        public IMSetupPrinter SelectedPrinter { get; set; }

        public CommandExecutor NextButtonCommand { get; set; }

        public CommandExecutor OtherPrinterCommand { get; set; }

        public CommandExecutor OpenWebManualCommand { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
