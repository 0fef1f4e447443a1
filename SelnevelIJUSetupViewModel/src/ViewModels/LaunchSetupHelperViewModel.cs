/*
 * Launches the setup helper and then routes the flow using the three-state setting
 * IsSetupHelperExecutedWithAdmAuth and the login account type. StartupProcess returns whether the
 * launch succeeded, but the routing reads only the settings and not that return value.
 * ExecuteCommandAfterStartup is shared by first navigation and by the retry path, so both give the
 * same outcome for the same settings.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// LaunchSetupHelperViewModel
    /// </summary>
    public class LaunchSetupHelperViewModel : USetupViewModelBase
    {
        #region private_fields
        private readonly IUSetupMyPreparationUseCase usUseCase;
        #endregion

        /// <summary>
        /// Gets or sets the InterruptSetupCommand
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets the RetryCommand
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowConfirmPopupCommand
        /// </summary>
        internal CommandExecutor ShowConfirmPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowMessageBoxCommand
        /// </summary>
        internal CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the LaunchSetupHelperViewModel class.
        /// </summary>
        public LaunchSetupHelperViewModel(object[] objectArgs)
            : base(objectArgs, skipOnBack: SkipBackState.Skip, exitButtonState: ExitButtonState.Visible)
        {
            this.usUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // Because of the ?. operator, a null use case gives null, which is not equal to
            // Success, so the startup result becomes false.
            this.StartupProcess = () => this.usUseCase?.LaunchSetupHelper() == ViewProcessResult.Success;

            this.ShowConfirmPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.ConfirmCancelSetup);
            }, "ShowConfirmPopupCommand", ViewCommandType.NoParameter);

            // Shows the continue-without-admin message box and then moves on directly through the
            // inner go-next command.
            this.ShowMessageBoxCommand = this.RegisterCommand(() =>
            {
                this.ShowMessageBox(USetupMessageBoxType.ContinueWithoutAdminAuth);
                this.InnerGotoNextCommand.Execute();
            }, "ShowMessageBoxCommand", ViewCommandType.NoParameter);

            // Interrupting here only closes the window.
            this.InterruptSetupCommand = this.RegisterCommand(() =>
            {
                this.CloseWindow();
            }, "InterruptSetupCommand", ViewCommandType.ClearAllAndTag);

            // The retry hides the popup, re-runs the helper launch, waits for navigation, and
            // routes again.
            this.RetryCommand = this.RegisterCommand(async () =>
            {
                await this.RetryStartupAsync().ConfigureAwait(false);
            }, "RetryCommand", ViewCommandType.Asynchronous);
        }

        /// <summary>
        /// Invoked immediately after the Navigated event has occurred.
        /// </summary>
        /// <returns>A System.Threading.Tasks.Task object.</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.ExecuteCommandAfterStartup();
        }

        private async Task RetryStartupAsync()
        {
            this.HidePopupDialog();
            await ViewModelBase.WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
            this.ExecuteCommandAfterStartup();
        }

        private void ExecuteCommandAfterStartup()
        {
            // true goes to the next page. false shows the cancel-confirmation popup to an Admin
            // account, and any other account gets the message box and then continues. null also
            // shows the confirmation popup. For example, false with a non-admin account shows the
            // message box and then continues.
            if (USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth == true)
            {
                this.InnerGotoNextCommand.Execute();
            }
            else if (USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth == false)
            {
                if (USetupViewModelSettings.USetupLoginUserAccount == USetupAccountType.Admin)
                {
                    this.ShowConfirmPopupCommand.Execute();
                }
                else
                {
                    this.ShowMessageBoxCommand.Execute();
                }
            }
            else
            {
                this.ShowConfirmPopupCommand.Execute();
            }
        }
    }
}
