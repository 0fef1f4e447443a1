using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-3-1", wrapped by UsSearchPrinterAfterDriverInstallViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchPrinterAfterDriverInstallViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchPrinterAfterDriverInstallViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor SearchAgainCommand { get; set; }

        public CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        public CommandExecutor InnerShowSearchAgainPopupCommand { get; set; }
    }
}
