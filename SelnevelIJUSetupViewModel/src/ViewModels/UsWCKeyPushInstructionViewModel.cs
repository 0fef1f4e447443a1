/*
 * Background page that polls for a specific CLS printer through the connection use case, about
 * once a second. Polling stops when a supported printer is found and the CLS induction check
 * succeeds, or when startup is cancelled or disposed. A detected unsupported printer is kept in a
 * field and passed to ShowMessageBoxCommand. That command sets a flag that stops detection, marks
 * the printer as ignored and shows a message box. Choosing the right button opens the
 * unsupported-printer web page and closes the window; the inner OK and cancel commands clear the
 * flag again.
 */
using System.Threading;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;
#pragma warning disable 1591


namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USETUP WC Key Push Instruction view model.
    /// </summary>
    public class UsWCKeyPushInstructionViewModel : UsSearchCLSBackgroundViewModelBase
    {
        /// <summary>
        /// unsupported printer
        /// </summary>
        private IMSetupPrinter detectUnSupportClsPrinter;

        /// <summary>
        /// messagebox show flag
        /// </summary>
        private bool isMessageboxShow;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsWCKeyPushInstructionViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation object args</param>
        public UsWCKeyPushInstructionViewModel(object[] objectArgs) : base(objectArgs)
        {
            /* Background Process */
            this.StartupProcess = () =>
            {
                // The loop exits only by break after a successful detection or by returning
                // Cancelled.
                while (true)
                {
                    // Detection is skipped while the message box flag is set, so no second message
                    // box is raised while one is showing.
                    if (!this.isMessageboxShow)
                    {
                        // The startup cancel token is passed in, so a cancel can also end the
                        // detection call itself.
                        var tmpPrinter = this.UsConnectionUseCase.DetectSpecificClsPrinterWithUnsupport(this.OnStartupCancelToken);
                        if (tmpPrinter != null)
                        {
                            // An unsupported printer opens the message box instead of ending the
                            // loop. A supported one is accepted only when
                            // IsInductionToCLSAfterSelectIF returns Success; otherwise polling
                            // continues.
                            if (tmpPrinter.IsUnsupported)
                            {
                                this.detectUnSupportClsPrinter = tmpPrinter;
                                this.ShowMessageBoxCommand.Execute();
                            }
                            else if (this.UsConnectionUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Success)
                            {
                                this.DetectedClsPrinter = tmpPrinter;
                                break;
                            }
                        }

                        // Checked after each detection attempt, so a cancel is noticed within one
                        // pass: the detection time plus the one-second sleep.
                        if (this.IsStartupCancelledOrDisposed())
                        {
                            return ViewProcessResult.Cancelled;
                        }

                        Thread.Sleep(1000);
                    }
                }

                return this.DetectedClsPrinter != null ? ViewProcessResult.Success : ViewProcessResult.Error;
            };

            this.ShowMessageBoxCommand = this.RegisterCommand(
                () =>
                {
                    // The flag is set first, so the startup loop stops detecting before the ignore
                    // list, the shared unsupported list and the event are updated and the dialog
                    // waits for the user.
                    this.isMessageboxShow = true;

                    this.UsConnectionUseCase.SetIgnorePrinters(this.detectUnSupportClsPrinter);

                    // UnSupportDeviceIDList is reached through the class name, so the update goes
                    // to a list shared by all instances.
                    ShowUnsupportMessageBoxViewModelBase.UnSupportDeviceIDList.UpdateByFunc(this.detectUnSupportClsPrinter);

                    CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_unsupport_printer_detect);

                    // The device ID fills the message, or an empty string if the stored printer is
                    // null. Only RightButton continues to the OK path; any other result leaves the
                    // flag set until the inner cancel command runs.
                    if (this.ShowMessageBox(USetupMessageBoxType.DetectUnsupportedPrinterCLSAfterIfSelect, this.detectUnSupportClsPrinter?.DeviceID ?? string.Empty) == MessageBoxReturnType.RightButton)
                    {
                        this.InnerSelectOKUnsupportedDeviceCommand.Execute();
                    }
                },
                nameof(this.ShowMessageBoxCommand),
                ViewCommandType.OpenPopup);

            // Opens the unsupported-printer info page, closes the window and clears the flag.
            this.InnerSelectOKUnsupportedDeviceCommand = this.RegisterInnerCommand(() =>
            {
                this.UsConnectionUseCase.OpenWebViaBrowser(WebManualType.UnsupportedPrinterInfo, false);

                this.CloseWindow();
                this.isMessageboxShow = false;
            }, nameof(this.InnerSelectOKUnsupportedDeviceCommand), ViewCommandType.OpenPopupOrChangeWindow);

            // Cancelling only clears the flag, so the startup loop resumes detection on its next
            // pass.
            this.InnerMessageBoxCancelCommand = this.RegisterInnerCommand(() =>
            {
                this.isMessageboxShow = false;
            }, nameof(this.InnerMessageBoxCancelCommand));
        }

        /// <summary>
        /// ShowMessageBox command
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <summary>
        /// InnnerSelectOKUnsupportedDeviceCommand command
        /// </summary>
        public CommandExecutor InnerSelectOKUnsupportedDeviceCommand { get; set; }
    }
}
