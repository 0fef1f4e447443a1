/*
 * Handles the wait-for-USB-connection step. Navigation is handed to the wrapped view model's
 * OnNavigatedAsync, while the routing decision lives in ActionDetectedPrinter. An EP printer goes
 * either to EP master setup or to an unsupported message box whose OK opens the unsupported-OS web
 * manual and closes the window, and any other printer auto-navigates. The constructor extracts the
 * connection and preparation use cases that these lambdas share, then registers the commands they
 * execute.
 */
using System;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Base.Keys;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel of Wait Connect USB
    /// </summary>
    public class UsWaitConnectUSBViewModel : USetupViewModelBase<WaitConnectUSBViewModel>
    {
        /// <summary>
        /// Private member to be managed.
        /// </summary>
        private readonly IUSetupConnectionUseCase usConnectionUseCase;

        /// <summary>
        /// Queried inside ActionDetectedPrinter to decide whether an EP printer can continue into
        /// EP master setup.
        /// </summary>
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;

        /// <summary>
        /// Constructor of class WaitConnectUSBViewModel.
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public UsWaitConnectUSBViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip)
        {
            // Both use cases are resolved by interface type before the lambdas below are assigned,
            // because those lambdas capture this and read the fields when they run.
            usConnectionUseCase = ExtractAppUseCase<IUSetupConnectionUseCase>();
            usMyPreparationUseCase = ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // Kept as a callable; when invoked, it sends the Eventname_unsupport_printer_detect
            // event.
            this.SetAppAnalyzeEvent = () =>
                {
                    CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_unsupport_printer_detect);
                };

            // Reads EPDetectAutoNavigateCommand and ShowUnSupportedEPSetupMessageBoxCommand only
            // when it runs, so registering them after this assignment works as long as the action
            // is not invoked before the constructor ends.
            this.ActionDetectedPrinter = () =>
                {
                    // TargetPrinter must already hold an IUSetupPrinter; this action only reads
                    // it, and a null from the as-cast would throw on PrinterType.
                    if ((this.usConnectionUseCase.TargetPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
                    {
                        // Sent before the support check, so it is recorded for every EP printer.
                        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);
                        if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                        {

                            // Unlike the full-printer search path, TargetPrinter is not reassigned
                            // here before GoToNext runs.
                            EPDetectAutoNavigateCommand.Execute();
                            return;
                        }
                        // Returns after showing the box so AutoNavigateCommand is not also
                        // executed.
                        ShowUnSupportedEPSetupMessageBoxCommand.Execute();
                        return;

                    }
                    // Every non-EP printer takes this path.
                    AutoNavigateCommand.Execute();
                    return;
                };

            this.EPDetectAutoNavigateCommand = this.RegisterCommand(
                () =>
                    {
                        this.GoToNext();
                    },
                "EPDetectAutoNavigateCommand",
                ViewCommandType.Outer);

            this.ShowUnSupportedEPSetupMessageBoxCommand = this.RegisterCommand(
               () =>
               {
                   // Only MessageBoxReturnType.OK leads on to the inner command; any other result
                   // ends the command here.
                   if (this.ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup) == MessageBoxReturnType.OK)
                   {
                       this.InnerSelectOKUnsupportedEPSetupCommand.Execute();
                   }
               },
               "ShowUnSupportedEPSetupMessageBoxCommand",
               ViewCommandType.Message);

            // Registered as an inner command rather than a view command; the message box lambda
            // above is its only caller in this class.
            this.InnerSelectOKUnsupportedEPSetupCommand = this.RegisterInnerCommand(
                () =>
                    {
                        this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                        this.CloseWindow();
                    },
                "InnerSelectOKUnsupportedEPSetupCommand");
        }

        /// <summary>
        /// Do on Navigated
        /// </summary>
        /// <returns>Task</returns>
        public async override System.Threading.Tasks.Task OnNavigatedAsync()
        {
            // Awaits BaseMsViewModel's OnNavigatedAsync rather than base.OnNavigatedAsync; nothing
            // else happens on navigation here, and this method does not call
            // ActionDetectedPrinter.
            await this.BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }

        #region UI
        /// <summary>
        /// For EP Master Support
        /// </summary>
        public CommandExecutor EPDetectAutoNavigateCommand { get; set; }

        /// <summary>
        /// For EP Master Support
        /// </summary>
        public CommandExecutor ShowUnSupportedEPSetupMessageBoxCommand { get; set; }

        /// <summary>
        /// The command for open unsupported OS message
        /// </summary>
        public CommandExecutor InnerSelectOKUnsupportedEPSetupCommand { get; set; }

        /// <summary>
        /// Property Message box show
        /// </summary>
        public bool IsMessageboxShow
        {
            get
            {
                // Getter and setter share the key IsMessageboxShow; each keyed property in this
                // class is built the same way.
                return this.SyncPropertyGet<bool>("IsMessageboxShow");
            }

            set
            {
                this.SyncPropertySet(value, "IsMessageboxShow");
            }
        }

        /// <summary>
        /// Show MessageBox Command.
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("ShowMessageBoxCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ShowMessageBoxCommand");
            }
        }

        /// <summary>
        /// Command for other Connect Menu.
        /// </summary>
        public CommandExecutor OtherConnectIFCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("OtherConnectIFCommand");
            }

            set
            {
                this.SyncPropertySet(value, "OtherConnectIFCommand");
            }
        }

        /// <summary>
        /// The command for open WebManual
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
        /// Show CLS setup abnormal page
        /// </summary>
        public CommandExecutor ShowWebManualMessageBoxCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("ShowWebManualMessageBoxCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ShowWebManualMessageBoxCommand");
            }
        }

        /// <summary>
        /// MoPSSA analyze event sender.
        /// </summary>
        public Action SetAppAnalyzeEvent
        {
            get
            {
                return this.SyncPropertyGet<Action>("SetAppAnalyzeEvent");
            }

            set
            {
                this.SyncPropertySet(value, "SetAppAnalyzeEvent");
            }
        }

        /// <summary>
        ///  Inner Command For Windows Help Window Cancel Button.
        /// </summary>
        public CommandExecutor InnerCommandForSelectCancel
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("InnerCommandForSelectCancel");
            }

            set
            {
                this.SyncPropertySet(value, "InnerCommandForSelectCancel");
            }
        }

        /// <summary>
        ///  Inner Command For Windows Help Window OK Button.
        /// </summary>
        public CommandExecutor InnerCommandForSelectOKUnsupportedDevice
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("InnerCommandForSelectOKUnsupportedDevice");
            }

            set
            {
                this.SyncPropertySet(value, "InnerCommandForSelectOKUnsupportedDevice");
            }
        }

        /// <summary>
        /// Action to call before Next screen navigate.
        /// </summary>
        public Action ActionDetectedPrinter
        {
            get
            {
                // Returns the routing lambda set in the constructor; a caller must invoke it to
                // get the EP or auto-navigation decision.
                return this.SyncPropertyGet<Action>("ActionDetectedPrinter");
            }

            set
            {
                this.SyncPropertySet(value, "ActionDetectedPrinter");
            }
        }

        #endregion

        #region FSC

        /// <summary>
        /// Using for FSC only.
        /// </summary>
        internal bool IsShowWebDlg
        {
            get
            {
                // Internal, so only code in this assembly can read or set it.
                return this.SyncPropertyGet<bool>("IsShowWebDlg");
            }

            set
            {
                this.SyncPropertySet(value, "IsShowWebDlg");
            }
        }
        #endregion
    }
}
