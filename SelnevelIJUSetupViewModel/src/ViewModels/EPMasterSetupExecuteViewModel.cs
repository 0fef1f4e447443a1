/*
 * Runs EP master setup, first launching a setup helper when it has not already run with admin
 * rights. While the external setup reports that it is processing, the window is hidden. Afterwards
 * the code either collects integration data and closes, or shows the window again and displays an
 * error popup. Two stopwatches keep the window visible for at least 1.5 s before hiding and keep
 * it hidden for at least 1.5 s before showing it again. Results are stored in fields that
 * OnNavigatedAsync and the retry path read. Both paths call SendGaEvent to report the outcome.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// EPMasterSetupExecuteViewModel
    /// </summary>
    public class EPMasterSetupExecuteViewModel : USetupViewModelBase
    {
        #region private_fields
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;
        /// <summary>
        /// It starts as Failure, so an early return after a failed helper launch is treated as a
        /// failed setup on the first run.
        /// </summary>
        private ViewProcessResult epMasterSetupExecuteResult = ViewProcessResult.Failure;
        /// <summary>
        /// Set only when the helper is launched. If a later run skips the launch, the value from
        /// the last launch remains.
        /// </summary>
        private ViewProcessResult nsphExecuteResult;
        /// <summary>
        /// Tracks whether this class last hid or showed the window. It decides whether the failure
        /// paths must show the window again before the error popup.
        /// </summary>
        private bool isWindowShow = true;
        /// <summary>
        /// Measures time since the current startup run began, and limits how soon the window may be
        /// hidden.
        /// </summary>
        private readonly Stopwatch swShowWindow = new Stopwatch();
        /// <summary>
        /// Measures time since the window was hidden, and limits how soon it may be shown again.
        /// </summary>
        private readonly Stopwatch swHideWindow = new Stopwatch();
        #endregion

        /// <summary>
        /// Gets StateInfo
        /// </summary>
        public IUsageInfo EPMSetupExecuteResult { get; } = new UsageInfo("EPMSetupExecuteResult");

        /// <summary>
        /// Gets or sets the RetryCommand
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets the CloseCommand
        /// </summary>
        public CommandExecutor CloseCommand { get; set; }

        /// <summary>
        /// Gets or sets the InnerCloseCommand
        /// </summary>
        public CommandExecutor InnerCloseCommand { get; set; }

        /// <summary>
        /// Gets or sets the InterruptSetupCommand
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowErrorPopupCommand
        /// </summary>
        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the InnerShowErrorPopupCommand
        /// </summary>
        internal CommandExecutor InnerShowErrorPopupCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the EPMasterSetupExecuteViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public EPMasterSetupExecuteViewModel(object[] objectArgs)
            : base(objectArgs, skipOnBack: SkipBackState.Skip, exitButtonState: ExitButtonState.Visible)
        {
            this.usMyPreparationUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            this.StartupProcess = () =>
            {
                // Restarted on every startup run, including retries, so the 1.5 s minimum counts
                // from the current attempt.
                this.swShowWindow.Restart();
                // Using != true means both null and false launch the helper. Only an explicit true
                // skips it.
                if (USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth != true)
                {
                    this.nsphExecuteResult = this.usMyPreparationUseCase.LaunchSetupHelperForEPMSetup();
                    if (this.nsphExecuteResult == ViewProcessResult.Failure)
                    {
                        // Returns without running EP master setup. epMasterSetupExecuteResult
                        // keeps its current value, which is Failure on a first run.
                        return null;
                    }
                }

                // The handler is attached only for the duration of the blocking setup call, so
                // window hiding can react only to changes raised during that call.
                this.usMyPreparationUseCase.USetupMyPreparationPropertyChanged += this.USetupMyPreparationUseCase_PropertyChanged;
                this.epMasterSetupExecuteResult = this.usMyPreparationUseCase.ExecuteEPMasterSetup();
                this.usMyPreparationUseCase.USetupMyPreparationPropertyChanged -= this.USetupMyPreparationUseCase_PropertyChanged;
                // Returns null whether or not setup succeeded. Callers read the outcome from the
                // fields instead.
                return null;
            };

            this.RetryCommand = this.RegisterCommand(async () =>
            {
                await this.RetryStartupAsync().ConfigureAwait(false);
            }, "RetryCommand", ViewCommandType.Asynchronous);

            this.ShowErrorPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.EPMasterSetupExecuteError);
            }, "ShowErrorPopupCommand", ViewCommandType.NoParameter);

            this.InnerShowErrorPopupCommand = this.RegisterInnerCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.EPMasterSetupExecuteError);
            }, "InnerShowErrorPopupCommand", ViewCommandType.NoParameter);

            this.InterruptSetupCommand = this.RegisterCommand(() =>
            {
                this.InterruptSetup();
            }, "InterruptSetupCommand", ViewCommandType.ClearAllAndTag);

            this.CloseCommand = this.RegisterCommand(() =>
            {
                this.CloseWindow();
            }, "CloseCommand", ViewCommandType.Asynchronous);

            this.InnerCloseCommand = this.RegisterInnerCommand(() =>
            {
                this.CloseWindow();
            }, "InnerCloseCommand", ViewCommandType.Asynchronous);
        }

        /// <summary>
        /// Invoked immediately after the Navigated event has occurred.
        /// </summary>
        /// <returns>A System.Threading.Tasks.Task object.</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The analytics result is sent before branching, so both success and failure are
            // reported.
            this.SendGaEvent();

            if (this.epMasterSetupExecuteResult.Equals(ViewProcessResult.Failure))
            {
                // If the window was hidden, it stays hidden for at least 1.5 s, is shown, and then
                // stays visible for another 1.5 s before the popup. For example, 400 ms after
                // hiding the code sleeps 1100 ms, shows the window, and then sleeps 1500 ms.
                if (!this.isWindowShow)
                {
                    // 持续显示1.5秒以上，高速インストール画面
                    if (this.swHideWindow.ElapsedMilliseconds < 1500)
                    {
                        Thread.Sleep(1500 - Convert.ToInt32(this.swHideWindow.ElapsedMilliseconds));
                    }

                    this.ShowWindow();
                    this.isWindowShow = true;
                    Thread.Sleep(1500);
                }

                this.ShowErrorPopupCommand.Execute();
            }
            else
            {
                // On success, integration data is fetched from EP master setup before the window
                // closes.
                this.usMyPreparationUseCase.GetIntegrationDataFromEPMasterSetup();
                this.CloseCommand.Execute();
            }
        }

        /// <summary>
        /// Reacts only when IsEPMasterSetupProcessing changes to true. It hides the window once the
        /// window has been visible for 1.5 s since startup began. Changes to false are ignored
        /// here.
        /// </summary>
        private void USetupMyPreparationUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IUSetupMyPreparationUseCase usMyPreparationUseCase)
            {
                if (e.PropertyName == nameof(IUSetupMyPreparationUseCase.IsEPMasterSetupProcessing))
                {
                    if (usMyPreparationUseCase.IsEPMasterSetupProcessing)
                    {
                        // 持续显示1.5秒以上，高速インストール画面
                        if (this.swShowWindow.ElapsedMilliseconds < 1500)
                        {
                            // For example, an event 300 ms after startup sleeps 1200 ms before
                            // hiding the window.
                            Thread.Sleep(1500 - Convert.ToInt32(this.swShowWindow.ElapsedMilliseconds));

                            // Processing may have ended during the sleep. In that case the window
                            // stays visible, isWindowShow stays true, and swHideWindow is not
                            // restarted.
                            if (!usMyPreparationUseCase.IsEPMasterSetupProcessing)
                            {
                                return;
                            }
                        }

                        this.HideWindow();
                        this.isWindowShow = false;
                        // Timing of the hidden period starts exactly when the window is hidden, so
                        // the failure paths can enforce its 1.5 s minimum.
                        this.swHideWindow.Restart();
                    }
                }
            }
        }

        private async Task RetryStartupAsync()
        {
            this.HidePopupDialog();
            await ViewModelBase.WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
            this.ExecuteCommandAfterStartup();
        }

        private void ExecuteCommandAfterStartup()
        {
            // Each retry sends its own analytics result.
            this.SendGaEvent();
            // After a retry only Success closes the window. Any other result goes through the same
            // show-window delay as first navigation and then shows the inner error popup.
            if (this.epMasterSetupExecuteResult == ViewProcessResult.Success)
            {
                this.usMyPreparationUseCase.GetIntegrationDataFromEPMasterSetup();
                this.InnerCloseCommand.Execute();
            }
            else
            {
                if (!this.isWindowShow)
                {
                    // 持续显示1.5秒以上，高速インストール画面
                    if (this.swHideWindow.ElapsedMilliseconds < 1500)
                    {
                        Thread.Sleep(1500 - Convert.ToInt32(this.swHideWindow.ElapsedMilliseconds));
                    }

                    this.ShowWindow();
                    this.isWindowShow = true;
                    Thread.Sleep(1500);
                }

                this.InnerShowErrorPopupCommand.Execute();
            }
        }

        /// <summary>
        /// A failed helper launch takes priority: it reports failed_nsph whatever the setup result
        /// is. Otherwise the report is failed or success, based on epMasterSetupExecuteResult.
        /// </summary>
        private void SendGaEvent()
        {
            if (this.nsphExecuteResult == ViewProcessResult.Failure)
            {
                this.EPMSetupExecuteResult.UpdateByValue("failed_nsph");
            }
            else
            {
                if (this.epMasterSetupExecuteResult.Equals(ViewProcessResult.Failure))
                {
                    this.EPMSetupExecuteResult.UpdateByValue("failed");
                }
                else
                {
                    this.EPMSetupExecuteResult.UpdateByValue("success");
                }
            }

            // Sent after UpdateByValue, so the event reports the value just stored in
            // EPMSetupExecuteResult.
            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_epmastersetup_execute_result);
        }
    }
}
