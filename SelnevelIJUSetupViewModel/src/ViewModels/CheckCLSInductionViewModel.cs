/*
 * Decides where the setup flow goes after it searches for a printer and access points. Depending
 * on the result, it shows a popup offering a Wi-Fi connection, auto-navigates for an EP printer,
 * reports that EP setup is unsupported, or simply moves on. StartupProcess branches on
 * USetupViewModelSettings.CLSPrinterType. For IJ it downloads model data on a worker thread while
 * it searches and checks detection and induction, then waits for the download. For EP it only
 * searches and checks detection. The three bool fields carry these results from StartupProcess to
 * OnNavigatedAsync, which picks exactly one of the registered commands to run.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// CheckCLSInductionViewModel
    /// </summary>
    public class CheckCLSInductionViewModel : USetupViewModelBase
    {
        #region private_fields
        /// <summary>
        /// Each use case is extracted once in the constructor and shared by the startup delegate,
        /// the commands and OnNavigatedAsync.
        /// </summary>
        private readonly IUSetupConnectionUseCase usConnectionUseCase;
        private readonly IUSetupOnlineProcessUseCase usOnlineProcessUseCase;
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;
        
        /// <summary>
        /// Written first by the background download task and then possibly overwritten by the
        /// support-info result. Only the IJ branch writes it, so for EP it keeps its previous
        /// value.
        /// </summary>
        private bool isDLSuccess;
        /// <summary>
        /// Written by both printer-type branches. OnNavigatedAsync checks it before any other
        /// condition.
        /// </summary>
        private bool isClsDetect;
        /// <summary>
        /// Set only in the IJ branch. OnNavigatedAsync reads it only after detection has already
        /// succeeded and the printer is not EP.
        /// </summary>
        private bool isClsInduction;

        #endregion

        #region protected_properties

        /// <summary>
        /// TargetPrinterName
        /// </summary>
        public string TargetClsPrinterName { get; private set; }

        /// <summary>
        /// TargetSerial
        /// </summary>
        public string TargetClsSerialNum { get; private set; }
        
        /// <summary>
        /// TargetSsidName
        /// </summary>
        public string TargetSsidName { get; private set; }

        /// <summary>
        /// Gets or sets the ConnectCommand
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets the OtherConnectIFInPopupCommand
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the OpenWebManualInPopupCommand
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the EPDetectAutoNavigateCommand
        /// </summary>
        public CommandExecutor EPDetectAutoNavigateCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowUnSupportedEPSetupMessageBoxCommand
        /// </summary>
        public CommandExecutor ShowUnSupportedEPSetupMessageBoxCommand { get; set; }
        #endregion

        #region internal_properties

        /// <summary>
        /// Gets or sets the ShowInductionPopupCommand
        /// </summary>
        internal CommandExecutor ShowInductionPopupCommand { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the CheckCLSInductionViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public CheckCLSInductionViewModel(object[] objectArgs) 
            : base(objectArgs, skipOnBack: SkipBackState.Skip, exitButtonState: ExitButtonState.Visible)
        {
            this.usConnectionUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();
            this.usOnlineProcessUseCase = this.ExtractAppUseCase<IUSetupOnlineProcessUseCase>();
            this.usMyPreparationUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            this.StartupProcess = () =>
            {
                if (USetupViewModelSettings.CLSPrinterType == PrinterType.IJ)
                {
                    // The download runs on the thread pool at the same time as the printer search
                    // below. It writes isDLSuccess from that worker thread, and the field is read
                    // only after taskDL.Wait has joined.
                    var taskDL = Task.Run(() => { this.isDLSuccess = this.usOnlineProcessUseCase.ExecuteOnlyModelLatestDLAndParseWithDeviceID() == ViewProcessResult.Success; });
                    // The search must run before the detection and induction queries that follow,
                    // because those queries report on what it found.
                    this.usConnectionUseCase.SearchClsPrintersAndAps();
                    this.isClsDetect = this.usConnectionUseCase.IsDetectedOnUluruClsPrinterDetect();
                    this.isClsInduction = this.usConnectionUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Success;
                    // Waiting here ensures isDLSuccess is final before it is tested. If the task
                    // faulted, Wait rethrows the failure as an AggregateException.
                    taskDL.Wait();
                    // Support info for the target printer is set only when both the download and
                    // detection succeeded. From this point isDLSuccess reflects the support-info
                    // result rather than the download result.
                    if (this.isDLSuccess && this.isClsDetect)
                    {
                        this.isDLSuccess = this.usConnectionUseCase.SetIFSupportInfoOfTargetPrinter() == ViewProcessResult.Success;
                        this.usConnectionUseCase.SetWifiIFSupportInfoOfTargetPrinter();
                    }
                }
                // This is a separate if, not an else-if. The EP branch only searches and checks
                // detection, so isClsInduction and isDLSuccess keep whatever values they already
                // held.
                if (USetupViewModelSettings.CLSPrinterType == PrinterType.EP)
                {
                    this.usConnectionUseCase.SearchClsPrintersAndAps();
                    this.isClsDetect = this.usConnectionUseCase.IsDetectedOnUluruClsPrinterDetect();
                }

                // Only the download and detection flags are returned. isClsInduction stays private
                // to this class.
                return new object[] { this.isDLSuccess, this.isClsDetect };
            };

            this.ShowInductionPopupCommand = this.RegisterCommand(() =>
            {
                // These properties are filled just before the popup opens, so the popup shows the
                // printer that is current at that moment.
                this.TargetClsPrinterName = this.usConnectionUseCase.TargetPrinter.DeviceID;
                this.TargetClsSerialNum = this.usConnectionUseCase.TargetPrinter.SerialNumberForView;
                // An SSID is shown only when exactly one Wi-Fi NIC is connected and an access
                // point was recorded before the search. For example, two connected NICs, or one
                // NIC with a null ApConnectedBeforeCls, both give NoItemString.
                this.TargetSsidName = this.usConnectionUseCase.CountConnectedWifiNic != 1 ? ViewModelConstants.NoItemString : this.usConnectionUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                this.ShowPopupDialog(USetupPopupType.DetectedCLSInduction);
            }, "ShowInductionPopupCommand", ViewCommandType.NoParameter);

            this.ConnectCommand = this.RegisterCommand(() =>
            {
                // Basic Wi-Fi is preselected before moving on. The other-interface command below
                // moves on without setting SelectedIF, which leaves any earlier choice in place.
                this.usConnectionUseCase.SelectedIF = ConnectAllIF.BasicWifi;
                this.GoToNext();
            }, "ConnectCommand", ViewCommandType.ParameterLess);

            this.OtherConnectIFInPopupCommand = this.RegisterCommand(() =>
            {
                this.GoToNext();
            }, "OtherConnectIFInPopupCommand", ViewCommandType.ParameterLess);

            this.OpenWebManualInPopupCommand = this.RegisterCommand(() =>
            {
                this.usConnectionUseCase.OpenWebViaBrowser(WebManualType.NewWiFi, true);
            }, "OpenWebManualInPopupCommand", ViewCommandType.OpenBrowser);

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
            // The base navigation handling runs first. The branches below only read flags written
            // by StartupProcess.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The EP case takes precedence over the induction popup. Because && short-circuits,
            // TargetPrinter is read only when a printer was detected.
            if (this.isClsDetect && (this.usConnectionUseCase.TargetPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
            {
                // The detection analytics event is sent for every detected EP printer, before the
                // check for whether EP master setup is supported.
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
            else if (this.isClsDetect && this.isClsInduction)
            {
                // Reached only when a printer was detected, it is not EP, and induction succeeded.
                this.ShowInductionPopupCommand.Execute();
            }
            else
            {
                // Any other combination, including no detection, goes straight on through
                // auto-navigation.
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
