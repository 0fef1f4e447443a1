/*
 * Routes the setup flow after a printer search by IP address, using two flags held in the view
 * state. OnNavigatedAsync checks IsUnsupportPrinterDetected first and IsSupportPrinterDetected
 * second. A supported EP printer goes to EP master setup or to an unsupported message box, any
 * other supported printer auto-navigates, and no detection shows a popup. The constructor
 * registers the commands those branches execute, using the two use cases it extracts.
 */
using System;
using System.Collections.ObjectModel;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// main class for connect network printer
    /// </summary>
    public class UsSearchPrinterWithIPAddressViewModel : USetupViewModelBase<SearchPrinterWithIPAddressViewModel>
    {
        /// <summary>
        /// Private member to be managed.
        /// </summary>
        private readonly IUSetupConnectionUseCase usConnectionUseCase;

        /// <summary>
        /// Private member to be managed.
        /// </summary>
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;

        /// <summary>
        /// For EP Master Support
        /// </summary>
        public CommandExecutor EPDetectAutoNavigateCommand { get; set; }

        /// <summary>
        /// For EP Master Support
        /// </summary>
        public CommandExecutor ShowUnSupportedEPSetupMessageBoxCommand { get; set; }

        /// <summary>
        /// CommandExecutor to action "Popup"
        /// </summary>
        public CommandExecutor ShowPopupCommand
        {
            get
            {
                // Getter and setter use the same key, ShowPopupCommand; every keyed property in
                // this class follows that pattern.
                return this.SyncPropertyGet<CommandExecutor>("ShowPopupCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ShowPopupCommand");
            }
        }

        /// <summary>
        /// CommandExecutor to action "Unsupport Popup"
        /// </summary>
        public CommandExecutor ShowPopupCommandUnsupported
        {
            get
            {
                // Executed by OnNavigatedAsync whenever IsUnsupportPrinterDetected is true, before
                // the supported flag is looked at.
                return this.SyncPropertyGet<CommandExecutor>("ShowPopupCommandUnsupported");
            }

            set
            {
                this.SyncPropertySet(value, "ShowPopupCommandUnsupported");
            }
        }

        /// <summary>
        /// CommandExecutor to action "OpenWebManual"
        /// </summary>
        public CommandExecutor OpenWebManualCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("OpenWebManualCommand");
            }

            set
            {
                this.SyncPropertySet(value, "OpenWebManualCommand");
            }
        }

        /// <summary>
        /// CommandExecutor to action "Searched Command"
        /// </summary>
        public CommandExecutor SearchAgainCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("SearchAgainCommand");
            }

            set
            {
                this.SyncPropertySet(value, "SearchAgainCommand");
            }
        }

        /// <summary>
        /// Searched Printers
        /// </summary>
        public ObservableCollection<IMSetupPrinter> SearchededPrinters
        {
            get
            {
                // The setter is internal, so only code in this assembly can replace the
                // collection; the key string must match the one used by the getter.
                return this.SyncPropertyGet<ObservableCollection<IMSetupPrinter>>("SearchededPrinters");
            }

            internal set
            {
                this.SyncPropertySet(value, "SearchededPrinters");
            }
        }

        /// <summary>
        /// A boolean for support printer detected
        /// </summary>
        public bool IsSupportPrinterDetected
        {
            get
            {
                // Checked only when IsUnsupportPrinterDetected is false, so if both flags are true
                // the unsupported popup is shown.
                return this.SyncPropertyGet<bool>("IsSupportPrinterDetected");
            }

            set
            {
                this.SyncPropertySet(value, "IsSupportPrinterDetected");
            }
        }

        /// <summary>
        /// A boolean for unsupport printer detected
        /// </summary>
        public bool IsUnsupportPrinterDetected
        {
            get
            {
                return this.SyncPropertyGet<bool>("IsUnsupportPrinterDetected");
            }

            set
            {
                this.SyncPropertySet(value, "IsUnsupportPrinterDetected");
            }
        }

        /// <summary>
        /// Constructor of UsSearchPrinterWithIPAddressViewModel
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public UsSearchPrinterWithIPAddressViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip)
        {
            // Resolved by interface type; OnNavigatedAsync uses the connection use case for
            // TargetPrinter and the preparation use case for the EP master support check.
            usConnectionUseCase = ExtractAppUseCase<IUSetupConnectionUseCase>();
            usMyPreparationUseCase = ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            EPDetectAutoNavigateCommand = RegisterCommand(
                () =>
                {
                    // Advances with GoToNext; it runs only after the IP search result has been
                    // saved for EP master setup.
                    GoToNext();
                },
                "EPDetectAutoNavigateCommand",
                ViewCommandType.Outer);

            ShowUnSupportedEPSetupMessageBoxCommand = RegisterCommand(
                () =>
                {
                    ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup);
                },
                "ShowUnSupportedEPSetupMessageBoxCommand",
                ViewCommandType.Message);

            // Inner command registered under the name InnerMessageBoxOkCommand; it opens the
            // unsupported-OS web manual in a browser and then closes the window.
            InnerMessageBoxOkCommand = this.RegisterInnerCommand(
                () =>
                    {
                        this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                        this.CloseWindow();
                    },
                "InnerMessageBoxOkCommand");
        }

        /// <summary>
        /// Do on Navigated
        /// </summary>
        /// <returns>Task</returns>
        public override async System.Threading.Tasks.Task OnNavigatedAsync()
        {
            // Base navigation completes first; ConfigureAwait(false) lets the rest of the method
            // continue off the captured context.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            if (IsUnsupportPrinterDetected)
            {
                ShowPopupCommandUnsupported.Execute();
            }
            else if (IsSupportPrinterDetected)
            {
                // TargetPrinter must be an IUSetupPrinter here, because a null from the as-cast
                // would throw when PrinterType is read.
                if ((this.usConnectionUseCase.TargetPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
                {
                    // Only the EP detect event is sent on this path, and it is sent before the
                    // support check so it fires either way.
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);

                    if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                    {
                        // Saved just before navigating; when EP master setup is not supported,
                        // nothing is saved.
                        this.usConnectionUseCase.SaveIPSearchResultForEPMasterSetup();

                        EPDetectAutoNavigateCommand.Execute();
                        // Returns so the non-EP AutoNavigateCommand below does not also run.
                        return;
                    }

                    ShowUnSupportedEPSetupMessageBoxCommand.Execute();
                    return;

                }

                // Taken by a supported printer that is not EP.
                AutoNavigateCommand.Execute();
            }
            else
            {
                // Neither flag is set, so the popup is shown.
                ShowPopupCommand.Execute();
            }

            return;
        }
    }
}
