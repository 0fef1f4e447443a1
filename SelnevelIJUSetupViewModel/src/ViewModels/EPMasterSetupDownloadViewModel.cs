/*
 * Downloads and parses EP master setup data, then either moves on or shows an error popup that
 * offers retry or interruption. StartupProcess stores the use-case result in downloadResult, which
 * both OnNavigatedAsync and the retry path read. A retry hides the popup, re-runs the startup
 * process, waits for it, and then acts through the inner command variants instead of the normal
 * ones.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// EPMasterSetupDownloadViewModel
    /// </summary>
    public class EPMasterSetupDownloadViewModel : USetupViewModelBase
    {
        #region private_fields
        private readonly IUSetupOnlineProcessUseCase usOnlineProcessUseCase;
        /// <summary>
        /// Shared between StartupProcess and the two result checks. Each retry overwrites it with
        /// the latest download result.
        /// </summary>
        private ViewProcessResult downloadResult;
        #endregion

        #region protected_properties

        /// <summary>
        /// Gets or sets the RetryCommand
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets the InterruptSetupCommand
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        #endregion

        #region internal_properties

        /// <summary>
        /// Gets or sets the ShowErrorPopupCommand
        /// </summary>
        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the InnerShowErrorPopupCommand
        /// </summary>
        internal CommandExecutor InnerShowErrorPopupCommand { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the EPMasterSetupDownloadViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public EPMasterSetupDownloadViewModel(object[] objectArgs)
            : base(objectArgs, skipOnBack: SkipBackState.Skip, exitButtonState: ExitButtonState.Visible)
        {
            this.usOnlineProcessUseCase = this.ExtractAppUseCase<IUSetupOnlineProcessUseCase>();

            this.StartupProcess = () =>
            {
                // The result is stored in the field and also returned, so the base class receives
                // it as the startup result.
                this.downloadResult = this.usOnlineProcessUseCase.ExecuteEPMasterSetupDLAndParse();
                return this.downloadResult;
            };

            this.RetryCommand = this.RegisterCommand(async () =>
            {
                await this.RetryStartupAsync().ConfigureAwait(false);
            }, "RetryCommand", ViewCommandType.Asynchronous);

            this.ShowErrorPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.EPMasterSetupDownloadError);
            }, "ShowErrorPopupCommand", ViewCommandType.NoParameter);

            // This shows the same popup as ShowErrorPopupCommand but is registered as an inner
            // command. The retry path uses it instead of the outer one.
            this.InnerShowErrorPopupCommand = this.RegisterInnerCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.EPMasterSetupDownloadError);
            }, "InnerShowErrorPopupCommand", ViewCommandType.NoParameter);

            this.InterruptSetupCommand = this.RegisterCommand(() =>
            {
                this.InterruptSetup();
            }, "InterruptSetupCommand", ViewCommandType.ClearAllAndTag);
        }

        /// <summary>
        /// Invoked immediately after the Navigated event has occurred.
        /// </summary>
        /// <returns>A System.Threading.Tasks.Task object.</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // On first navigation only Failure shows the error popup, and any other result
            // auto-navigates. After a retry the test is reversed: only Success goes next, and
            // anything else shows the popup again.
            if (this.downloadResult.Equals(ViewProcessResult.Failure))
            {
                this.ShowErrorPopupCommand.Execute();
            }
            else
            {
                this.AutoNavigateCommand.Execute();
            }
        }

        private async Task RetryStartupAsync()
        {
            // The error popup is hidden before the download is re-run, so it does not stay open
            // during the retry.
            this.HidePopupDialog();
            // The retry waits for both the startup process and the navigation wait to finish, so
            // downloadResult is final before it is checked.
            await ViewModelBase.WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
            this.ExecuteCommandAfterStartup();
        }

        private void ExecuteCommandAfterStartup()
        {
            if (this.downloadResult == ViewProcessResult.Success)
            {
                this.InnerGotoNextCommand.Execute();
            }
            else
            {
                this.InnerShowErrorPopupCommand.Execute();
            }
        }
    }
}
