using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-10-2", wrapped by UsConnectionCheckForUSBPrinterViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class ConnectionCheckForUSBPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public ConnectionCheckForUSBPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public bool IsDetectedSupportPrinter { get; set; }
    }
}
