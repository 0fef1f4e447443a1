using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USetup Printer Info download error popup when Connect page
    /// </summary>
    public class PrinterInfoDLAfterConnectViewModel : USetupViewModelBase
    {
        /// <summary>
        /// readonly MSetup Online Process
        /// </summary>
        private readonly IMSetupOnlineProcessUseCase mSetupOnlineProcessUseCase;
        /// <summary>
        /// printer info downlaod  result, used by redownlaod
        /// </summary>
        private ViewProcessResult downloadAgainResult;
        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterInfoDLAfterConnectViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation object args</param>
        public PrinterInfoDLAfterConnectViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            // Resolved once in the constructor; StartupProcess and the retry both use this
            // instance.
            this.mSetupOnlineProcessUseCase = this.ExtractAppUseCase<IMSetupOnlineProcessUseCase>();

            this.StartupProcess = () =>
            {
                // The result is kept in a field because OnNavigatedAsync and the retry both decide
                // on it after startup finishes.
                this.downloadAgainResult = this.mSetupOnlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse();

                return this.downloadAgainResult;
            };

            // The first failure shows the popup through a public command; the retry reuses the
            // same popup through the inner command.
            this.ShowErrorPopupCommand = this.RegisterCommand(
            () => this.ShowPopupDialog(USetupPopupType.PrinterInfoDownloadErrorAfterConnect),
            nameof(this.ShowErrorPopupCommand),
            ViewCommandType.OpenPopup);

            this.InnerShowErrorPopupCommand = this.RegisterInnerCommand(
            () => this.ShowPopupDialog(USetupPopupType.PrinterInfoDownloadErrorAfterConnect),
            nameof(this.InnerShowErrorPopupCommand),
            ViewCommandType.OpenPopup);

            // ConfigureAwait(false) lets the retry continue off the UI thread, so the commands it
            // calls must work from any thread.
            this.RetryCommand = this.RegisterCommand(async () => await this.RetryStartupAsync().ConfigureAwait(false),
            nameof(this.RetryCommand),
            ViewCommandType.Retry);

            this.InterruptSetupCommand = this.RegisterCommand(
            () => this.InterruptSetup(),
            nameof(this.InterruptSetupCommand),
            ViewCommandType.InterruptSetup);
        }

        /// <summary>
        /// Gets or sets InterruptSetupCommand
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets RetryCommand
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets ShowErrorPopup page command
        /// </summary>
        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets inner ShowErrorPopup command for retry
        /// </summary>
        internal CommandExecutor InnerShowErrorPopupCommand { get; set; }

        /// <summary>
        /// OnNavigatedAsync method
        /// </summary>
        /// <returns>task</returns>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation must finish first, since startup fills downloadAgainResult.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Any result other than Success, including Cancelled or Error, shows the error popup.
            if (this.downloadAgainResult == ViewProcessResult.Success)
            {
                this.AutoNavigateCommand.Execute();
            }
            else
            {
                this.ShowErrorPopupCommand.Execute();
            }
        }

        /// <summary>
        /// printer info download Retry Startup
        /// </summary>
        /// <returns>nothing</returns>
        private async Task RetryStartupAsync()
        {
            // The popup is hidden before the download runs again, so it is not left open during
            // the retry.
            this.HidePopupDialog();

            // Reruns StartupProcess, which overwrites downloadAgainResult before it is read below.
            await ViewModelBase.WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);

            if (this.downloadAgainResult == ViewProcessResult.Success)
            {
                // Success after a retry goes to the next page with the inner command, not the
                // auto-navigate one used on first entry.
                this.InnerGotoNextCommand.Execute();
            }
            else
            {
                this.InnerShowErrorPopupCommand.Execute();
            }
        }
    }
}
