using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-10-1", wrapped by UsConnectionCheckForNWPrinterViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class ConnectionCheckForNWPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public ConnectionCheckForNWPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor SearchAgainCommand { get; set; }

        public CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        public bool IsPopupNeeded { get; set; }
    }
}
