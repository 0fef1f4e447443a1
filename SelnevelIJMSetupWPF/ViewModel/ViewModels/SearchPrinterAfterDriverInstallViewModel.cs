using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-3-1": after the driver install, searches the network printer the driver was
    /// installed for. Found, it goes on by itself; not found, a popup offers to search again.
    /// </summary>
    public class SearchPrinterAfterDriverInstallViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private ViewProcessResult searchResult;

        public SearchPrinterAfterDriverInstallViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var driverSetupUseCase = this.ExtractAppUseCase<IMSetupDriverSetupUseCase>();
            // The result is stored, not returned, so OnNavigatedAsync and SearchAgainCommand can
            // read the outcome of the last search.
            this.StartupProcess = () => this.searchResult = driverSetupUseCase.CheckPrinterConnection();

            this.ShowSearchAgainPopupCommand = this.RegisterCommand(
                () => this.ShowPopupDialog(PopupType.ConnectionFailPopup), "ShowSearchAgainPopupCommand", ViewCommandType.ShowPopup);

            // The popup is shown again after a search started from the popup itself.
            this.InnerShowSearchAgainPopupCommand = this.RegisterInnerCommand(
                () => this.ShowPopupDialog(PopupType.ConnectionFailPopup), "InnerShowSearchAgainPopupCommand", ViewCommandType.ShowPopup);

            this.SearchAgainCommand = this.RegisterCommand(async () =>
            {
                this.HidePopupDialog();
                // Runs the startup again, which overwrites searchResult; the result is read only
                // after this completes.
                await WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
                if (this.searchResult == ViewProcessResult.Success)
                {
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    this.InnerShowSearchAgainPopupCommand.Execute();
                }
            }, "SearchAgainCommand", ViewCommandType.Retry);
        }

        public CommandExecutor SearchAgainCommand { get; set; }

        public CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        public CommandExecutor InnerShowSearchAgainPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Any result other than Success, including a failed or cancelled search, opens the
            // popup.
            if (this.searchResult == ViewProcessResult.Success)
            {
                this.AutoNavigateCommand.Execute();
            }
            else
            {
                this.ShowSearchAgainPopupCommand.Execute();
            }
        }
    }
}
