using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-6", wrapped by UsPrinterInfoDLAfterCLSInductionViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class PrinterInfoDLAfterCLSInductionViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public PrinterInfoDLAfterCLSInductionViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor ShowErrorPopupCommand { get; set; }
    }
}
