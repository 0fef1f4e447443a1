/*
 * Extends the USB connection-check page, through the generic base, with handling for EP printers.
 * After navigation, a detected supported printer of type EP triggers an analytics event. The flow
 * then either auto-navigates, when EP master setup is supported, or shows an unsupported message.
 * Choosing OK on that message opens a web page and closes the window. Every other case
 * auto-navigates. IsDetectedSupportPrinter is read here but is not assigned anywhere in this file.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// UsConnectionCheckForUSBPrinterViewModel
    /// </summary>
    public class UsConnectionCheckForUSBPrinterViewModel : USetupViewModelBase<ConnectionCheckForUSBPrinterViewModel>
    {
        #region private_fields
        private readonly IUSetupConnectionUseCase usConnectionUseCase;
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;
        #endregion

        #region protected_properties

        /// <summary>
        /// Determine whether the printer is supported MyPrinterSetup
        /// </summary>
        protected bool IsDetectedSupportPrinter
        {
            // The value is read and written through SyncPropertyGet and SyncPropertySet rather
            // than a field of this class.
            get { return this.SyncPropertyGet<bool>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets the EPDetectAutoNavigateCommand
        /// </summary>
        public CommandExecutor EPDetectAutoNavigateCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowUnSupportedEPSetupMessageBoxCommand
        /// </summary>
        public CommandExecutor ShowUnSupportedEPSetupMessageBoxCommand { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the UsConnectionCheckForUSBPrinterViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public UsConnectionCheckForUSBPrinterViewModel(object[] objectArgs)
            : base(objectArgs, skipOnBack: SkipBackState.Skip, exitButtonState: ExitButtonState.Visible)
        {
            this.usConnectionUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();
            this.usMyPreparationUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // The EP path advances through GoToNext instead of the default AutoNavigateCommand.
            this.EPDetectAutoNavigateCommand = this.RegisterCommand(() =>
            {
                this.GoToNext();
            }, "EPDetectAutoNavigateCommand", ViewCommandType.ParameterLess);

            this.ShowUnSupportedEPSetupMessageBoxCommand = this.RegisterCommand(() =>
            {
                this.ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup);
            }, "ShowUnSupportedEPSetupMessageBoxCommand", ViewCommandType.NoParameter);

            // Runs after the OK button on the unsupported-EP message box: it opens the
            // unsupported-OS web page and then closes the window, ending setup.
            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(() =>
            {
                this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                this.CloseWindow();
            }, "InnerMessageBoxOkCommand", ViewCommandType.ClearAllAndTag);
        }

        /// <summary>
        /// Invoked immediately after the Navigated event has occurred.
        /// </summary>
        /// <returns>A System.Threading.Tasks.Task object.</returns>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation handling runs before the EP check.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Because && short-circuits, TargetPrinter is read only when a supported printer was
            // detected.
            if (this.IsDetectedSupportPrinter && (this.usConnectionUseCase.TargetPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
            {
                // The detection analytics event is sent before the support check, so it is
                // recorded whether or not EP master setup is supported.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);

                if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                {
                    this.EPDetectAutoNavigateCommand.Execute();
                }
                else
                {
                    this.ShowUnSupportedEPSetupMessageBoxCommand.Execute();
                }
            }
            else
            {
                // Non-EP printers and failed detection both continue through the normal
                // auto-navigation.
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
