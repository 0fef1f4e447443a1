using System;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-2-1", wrapped by UsSearchFullPrinterViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchFullPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchFullPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public UsageInfo UnSupportDeviceIDList { get; set; }

        public bool IsMessageboxShow { get; set; }

        public CommandExecutor ShowMessageBoxCommand { get; set; }

        public IUsageInfo DetectedClsDevID { get; set; }

        public string TargetClsPrinterName { get; set; }

        public string TargetClsSerialNum { get; set; }

        public string TargetSsidName { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public Action SetAppAnalyzeEvent { get; set; }

        public CommandExecutor InnerCommandForSelectCancel { get; set; }

        public CommandExecutor InnerCommandForSelectOKUnsupportedDevice { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
