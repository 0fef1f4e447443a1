/*
 * Decides, once navigation to this screen finishes, where the setup flow goes after a full printer
 * search. OnNavigatedAsync takes a snapshot of the connection use case's detected printers and
 * picks a branch. A single supported CLS-detected printer can lead to EP master setup, to an
 * unsupported-EP message box or to a CLS confirm popup. A result with no supported printer but an
 * unsupported CLS one shows a message box, and every other result auto-navigates. The constructor
 * extracts the two use cases that its command lambdas and OnNavigatedAsync share, then registers
 * the commands those branches execute.
 */
using System;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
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
    /// Main Logic of Class
    /// </summary>
    public class UsSearchFullPrinterViewModel : USetupViewModelBase<SearchFullPrinterViewModel>
    {
        /// <summary>
        /// Private member to be managed.
        /// </summary>
        private readonly IUSetupConnectionUseCase usConnectionUseCase;

        /// <summary>
        /// Queried in OnNavigatedAsync to decide whether a detected EP printer can continue into EP
        /// master setup.
        /// </summary>
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;

        /// <summary>
        /// Constructor for USetupViewModelBase.
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public UsSearchFullPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip)
        {
            // Both use cases are resolved by interface type before any command is registered,
            // because the command lambdas and OnNavigatedAsync dereference these fields.
            usConnectionUseCase = ExtractAppUseCase<IUSetupConnectionUseCase>();
            usMyPreparationUseCase = ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // Stored only as a callable; when invoked, it sends the
            // Eventname_unsupport_printer_detect event.
            this.SetAppAnalyzeEvent = () =>
                {
                    CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_unsupport_printer_detect);
                };

            // Outer command used by the EP master setup branch; it advances with GoToNext instead
            // of going through AutoNavigateCommand.
            this.EPDetectAutoNavigateCommand = this.RegisterCommand(
                () =>
                    {
                        this.GoToNext();
                    },
                "EPDetectAutoNavigateCommand",
                ViewCommandType.Outer);

            // The lambda reads InnerSelectOKUnsupportedEPSetupCommand only when it runs, so
            // registering that command further down works as long as this one is not executed
            // before the constructor returns.
            this.ShowUnSupportedEPSetupMessageBoxCommand = this.RegisterCommand(
                () =>
                    {
                        // Only an OK result continues; any other return value ends the command
                        // without further action.
                        if (this.ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup) == MessageBoxReturnType.OK)
                        {
                            this.InnerSelectOKUnsupportedEPSetupCommand.Execute();
                        }
                    },
                "ShowUnSupportedEPSetupMessageBoxCommand",
                ViewCommandType.Message);

            this.InnerSelectOKUnsupportedEPSetupCommand = this.RegisterInnerCommand(
                () =>
                    {
                        // The unsupported-OS web manual is opened in the browser before the window
                        // is closed, so the browser launch happens even though the window goes
                        // away right after.
                        this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                        this.CloseWindow();
                    },
                "InnerSelectOKUnsupportedEPSetupCommand");
        }

        /// <summary>
        /// Do on Navigated
        /// </summary>
        /// <returns>Task</returns>
        public override async System.Threading.Tasks.Task OnNavigatedAsync()
        {
            // The base navigation work finishes first; ConfigureAwait(false) means the code after
            // this await is not forced back onto the captured synchronization context.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // ToList takes one snapshot, so every check below sees the same set and can use
            // List<T>.FindAll and Exists.
            var allPrinters = this.usConnectionUseCase.DetectedAllPrinters.ToList();

            // Counts printers that are CLS-detected and not unsupported, and the branch needs
            // exactly one. Example: [A CLS supported, B CLS supported] gives 2, the else-if is
            // also false because A is supported, and the method auto-navigates.
            if (allPrinters.FindAll(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported).Count == 1)
            {
                // Get target Printer.
                var targetPrinter = allPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported) as IUSetupPrinter;

                // Reading PrinterType requires the match to be an IUSetupPrinter; otherwise the
                // as-cast gives null and this line throws. EP printers never reach the CLS
                // induction check below.
                if (targetPrinter.PrinterType == PrinterType.EP)
                {
                    // Both events are sent before the EP master support check, so they fire
                    // whether the flow continues or shows the unsupported box.
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_printer_search_result);
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);

                    // The printer becomes the connection's TargetPrinter only when EP master setup
                    // is supported; the unsupported path leaves TargetPrinter as it was.
                    if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                    {
                        // Save Target Printer to UsConnectionModel
                        this.usConnectionUseCase.TargetPrinter = targetPrinter as IMSetupPrinter;

                        // The return keeps AutoNavigateCommand at the end of the method from also
                        // running.
                        this.EPDetectAutoNavigateCommand.Execute();
                        return;
                    }

                    // Shows the unsupported EP master setup box and returns without
                    // auto-navigating.
                    this.ShowUnSupportedEPSetupMessageBoxCommand.Execute();
                    return;

                }

                // For a single supported non-EP CLS printer, only AppCLSInductionResult.Success
                // shows the confirm popup; any other result falls through to AutoNavigateCommand.
                if (this.usConnectionUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Success)
                {
                    this.ShowCofirmPopupCommand.Execute();
                    return;
                }
            }
            else if (allPrinters.Exists(mp => !mp.IsUnsupported) == false)
            {
                // Reached when no printer is supported, which includes an empty list. The message
                // box appears only if at least one unsupported printer was CLS-detected; for
                // example, [C unsupported, not CLS] finds none and falls through.
                if (allPrinters.Exists(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported))
                {
                    this.ShowMessageBoxCommand.Execute();
                    return;
                }
            }

            // Shared fallback for every case that did not return above, such as two supported CLS
            // printers, one non-EP CLS printer without induction success, or an empty list.
            this.AutoNavigateCommand.Execute();
            return;

        }

        #region UI
        /// <summary>
        /// PopUpWindow Ok Button Command
        /// </summary>
        public CommandExecutor EPDetectAutoNavigateCommand { get; set; }


        /// <summary>
        /// PopUpWindow Open EP Manual Button Command
        /// </summary>
        public CommandExecutor ShowUnSupportedEPSetupMessageBoxCommand { get; set; }

        /// <summary>
        /// The command for open WebManual
        /// </summary>
        public CommandExecutor InnerSelectOKUnsupportedEPSetupCommand { get; set; }

        /// <summary>
        /// Value to the detected unsupport printer ID on FullPrinter detection!!
        /// </summary>
        public UsageInfo UnSupportDeviceIDList
        {
            get
            {
                // Getter and setter share the key UnSupportDeviceIDList; every property below uses
                // the same name-keyed pattern, so each key must match between its get and set.
                return this.SyncPropertyGet<UsageInfo>("UnSupportDeviceIDList");
            }

            set
            {
                this.SyncPropertySet(value, "UnSupportDeviceIDList");
            }
        }

        /// <summary>
        /// Property Message box show
        /// </summary>
        public bool IsMessageboxShow
        {
            get
            {
                return this.SyncPropertyGet<bool>("IsMessageboxShow");
            }

            set
            {
                this.SyncPropertySet(value, "IsMessageboxShow");
            }
        }

        /// <summary>
        /// Show MessageBox Command
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand
        {
            get
            {
                // OnNavigatedAsync executes this when no printer is supported but an unsupported
                // CLS printer was found; this class only reads it.
                return this.SyncPropertyGet<CommandExecutor>("ShowMessageBoxCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ShowMessageBoxCommand");
            }
        }

        /// <summary>
        /// Detected Printer's USageInfo
        /// </summary>
        public IUsageInfo DetectedClsDevID
        {
            get
            {
                return this.SyncPropertyGet<IUsageInfo>("DetectedClsDevID");
            }

            set
            {
                this.SyncPropertySet(value, "DetectedClsDevID");
            }
        }

        /// <summary>
        /// Target CLS Printer Name
        /// </summary>
        public string TargetClsPrinterName
        {
            get
            {
                return this.SyncPropertyGet<string>("TargetClsPrinterName");
            }

            set
            {
                this.SyncPropertySet(value, "TargetClsPrinterName");
            }
        }

        /// <summary>
        /// Target CLS SerailNum
        /// </summary>
        public string TargetClsSerialNum
        {
            get
            {
                return this.SyncPropertyGet<string>("TargetClsSerialNum");
            }

            set
            {
                this.SyncPropertySet(value, "TargetClsSerialNum");
            }
        }

        /// <summary>
        /// Target CLS Connect Infra SsidName
        /// </summary>
        public string TargetSsidName
        {
            get
            {
                return this.SyncPropertyGet<string>("TargetSsidName");
            }

            set
            {
                this.SyncPropertySet(value, "TargetSsidName");
            }
        }

        /// <summary>
        /// The command for open WebManual
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("OpenWebManualInPopupCommand");
            }

            set
            {
                this.SyncPropertySet(value, "OpenWebManualInPopupCommand");
            }
        }

        /// <summary>
        /// Command to Connect CLS Printer.
        /// </summary>
        public CommandExecutor ConnectCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("ConnectCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ConnectCommand");
            }
        }

        /// <summary>
        /// Command to Connect CLS Printer.
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("OtherConnectIFInPopupCommand");
            }

            set
            {
                this.SyncPropertySet(value, "OtherConnectIFInPopupCommand");
            }
        }

        /// <summary>
        /// MoPSSA analyze event sender.
        /// </summary>
        public Action SetAppAnalyzeEvent
        {
            get
            {
                // Holds the lambda assigned in the constructor that sends the unsupported-printer
                // detect event.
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
        /// Command With inner
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand
        {
            get
            {
                // Internal, so only code in this assembly can reach it; OnNavigatedAsync executes
                // it when CLS induction before interface selection succeeds.
                return this.SyncPropertyGet<CommandExecutor>("ShowCofirmPopupCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ShowCofirmPopupCommand");
            }
        }
        #endregion
    }
}
