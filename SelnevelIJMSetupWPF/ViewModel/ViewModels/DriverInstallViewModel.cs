using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-2-1", wrapped by UsDriverInstallViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class DriverInstallViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public DriverInstallViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public PrinterCategory IsPrinterCategory { get; set; }

        public int Progress { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
