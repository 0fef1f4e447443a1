using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// The view model of screens "2-8-2" and "2-8-3", wrapped by UsSearchCLSBackgroundViewModelBase.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchCLSBackgroundViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchCLSBackgroundViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public bool IsMessageboxShow { get; set; }

        public CommandExecutor AlternativeMethodCommand { get; set; }

        public string TargetClsPrinterName { get; set; }

        public string TargetClsSerialNum { get; set; }

        public string TargetSsidName { get; set; }

        public IMSetupPrinter DetectedClsPrinter { get; set; }

        public CommandExecutor SetTargetAndConnectCommand { get; set; }

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor ConnectOtherPrinterCommand { get; set; }

        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
