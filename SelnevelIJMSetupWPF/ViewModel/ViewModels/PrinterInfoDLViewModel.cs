using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-5", wrapped by UsPrinterInfoDLViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class PrinterInfoDLViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public PrinterInfoDLViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public string TargetPrinterName { get; set; }

        public string TargetSerialNum { get; set; }

        public CommandExecutor ConnectByWirelessCommand { get; set; }

        public CommandExecutor ConnectByUSBCommand { get; set; }

        public CommandExecutor ConnectByWiredCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public CommandExecutor ShowErrorPopupCommand { get; set; }

        public void OnNavigateShowPopupIfNeeded()
        {
        }
    }
}
