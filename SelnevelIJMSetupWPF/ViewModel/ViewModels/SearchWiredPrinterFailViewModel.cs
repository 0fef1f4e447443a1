using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-4-2", wrapped by UsSearchWiredPrinterFailViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchWiredPrinterFailViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchWiredPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor NextButtonCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        public CommandExecutor ShowMessageBoxCommand { get; set; }
    }
}
