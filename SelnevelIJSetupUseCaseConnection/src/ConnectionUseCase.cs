/*
 * Finds printers over LAN, USB and CLS, and drives the CLS setup sequence between the computer, a
 * CLS printer and the access point. The constructor takes four services from the injected list,
 * wraps each in an auto-logger and registers callbacks. Those callbacks fill the shared lists
 * DetectedAllPrinters, DetectedAllAps, ApsDetectedByPrinter and AllNics, which the search and
 * decision methods read afterwards. Each search clears the lists it refills and runs under a lock
 * for its kind, taken with zero wait, so a busy search returns false instead of waiting;
 * cancelable searches poll a token every 10 ms. The CLS flow reads NIC and AP lists left by an
 * earlier search, so a search or CheckNicState has to run before the CheckExecutable methods and
 * ConnectAndApSearchByPrinter. Along the way, IUsageInfo properties record values either directly
 * or by evaluating a function against this instance.
 */
namespace Selnevel.IJ.Setup.UseCase.Connection
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.Utility.ICrossModel;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// Besides the four lists it exposes, the instance keeps little state of its own; most of the
    /// CLS session (the AP used before CLS, the matched AP, the selected AP) lives in clsService
    /// and is read or set through it between calls.
    /// </summary>
    public class ConnectionUseCase : UseCaseBase, IConnectionUseCase
    {
        /// <summary>
        /// Used for the infra searches (all, Wi-Fi, wired, by IP, by host name, target printer),
        /// all of which run under lockForInfraSearch.
        /// </summary>
        private readonly ISnmpLanSearchService lanSearchService;
        private readonly IUsbSearchService usbSearchService;
        /// <summary>
        /// Holds CLS session values such as ApConnectedBeforeCls, ApMatchedWithPcConnected and
        /// ApSelectedForCls. Several methods here read them after earlier calls have set them, so
        /// the order of calls matters.
        /// </summary>
        private readonly ICablelessSetupService clsService;
        private readonly IWebManualService webManualService;
        /// <summary>
        /// Guards only additions to DetectedAllPrinters from SearchPrinterCallBackAction; the other
        /// lists are not locked.
        /// </summary>
        private readonly object syncObject = new object();
        /// <summary>
        /// One lock for each kind of search. SearchWithLock takes them without waiting, so two
        /// searches of the same kind cannot overlap, while searches of different kinds can run at
        /// once.
        /// </summary>
        private readonly object lockForClsSearch = new object();
        private readonly object lockForInfraSearch = new object();
        private readonly object lockForUsbSearch = new object();

        /// <summary>
        /// Usage values computed from this use case when UpdateByFunc is called; the others are set
        /// directly with UpdateByValue.
        /// </summary>
        public IUsageInfo WirelessNicCount { get; } = new UsageInfo((object arg) =>
        {
            // Evaluated when UpdateByFunc(this) is called. If the argument is not an
            // IConnectionUseCase, the conditional access yields null rather than a count.
            return (arg as IConnectionUseCase)?.AllNics.FindAll((INic n) => n.NicType == NicType.NicTypeWireless)?.Count;
        }, nameof(WirelessNicCount));

        public IUsageInfo IsExistIpv4EnableNic { get; } = new UsageInfo((object arg) =>
        {
            // Only wireless NICs are checked: true when at least one of them has IPv4 enabled,
            // false for an empty AllNics.
            return (arg as IConnectionUseCase)?.AllNics.Exists((INic n) => n.IsIpv4Enable && n.NicType == NicType.NicTypeWireless);
        }, nameof(IsExistIpv4EnableNic));

        /// <summary>
        /// Set in ConnectAndApSearchByPrinter from the DHCP flag of the NIC chosen for CLS; null
        /// when that NIC is null.
        /// </summary>
        public IUsageInfo IsDhcpEnableNic { get; } = new UsageInfo(nameof(IsDhcpEnableNic));

        public IUsageInfo WiredNicCount { get; } = new UsageInfo((object arg) =>
        {
            return (arg as IConnectionUseCase)?.AllNics.FindAll((INic n) => n.NicType == NicType.NicTypeWired)?.Count;
        }, nameof(WiredNicCount));

        /// <summary>
        /// Written by UpdateNicUsageInfos after CheckNicState and after each CLS search.
        /// </summary>
        public IUsageInfo LatestNicList { get; } = new UsageInfo(nameof(LatestNicList));

        /// <summary>
        /// Written at the start of ConnectAndApSearchByPrinter, before any CLS step, so it is
        /// recorded even when a step fails.
        /// </summary>
        public IUsageInfo SignalLevelOfClsPrinter { get; } = new UsageInfo(nameof(SignalLevelOfClsPrinter));

        /// <summary>
        /// Also written at the start of ConnectAndApSearchByPrinter, from the AP the computer used
        /// before CLS.
        /// </summary>
        public IUsageInfo SignalLevelOfTargetAP { get; } = new UsageInfo(nameof(SignalLevelOfTargetAP));

        public IUsageInfo ConnectedSsidFrequency { get; } = new UsageInfo((object arg) =>
        {
            // Uses the first AP in DetectedAllAps marked connected. The result is null when no AP
            // is connected, and the same holds for channel and encryption below.
            return (arg as IConnectionUseCase)?.DetectedAllAps.FirstOrDefault((IAccessPoint ap) => ap.IsConnected)?.Frequency;
        }, nameof(ConnectedSsidFrequency));

        public IUsageInfo ConnectedSsidChannel { get; } = new UsageInfo((object arg) =>
        {
            return (arg as IConnectionUseCase)?.DetectedAllAps.FirstOrDefault((IAccessPoint ap) => ap.IsConnected)?.Channel;
        }, nameof(ConnectedSsidChannel));

        public IUsageInfo ConnectedSsidEncrypt { get; } = new UsageInfo((object arg) =>
        {
            return (arg as IConnectionUseCase)?.DetectedAllAps.FirstOrDefault((IAccessPoint ap) => ap.IsConnected)?.Authentication;
        }, nameof(ConnectedSsidEncrypt));
        public IUsageInfo SameSsidCount { get; } = new UsageInfo((object arg) =>
        {
            var allAps = (arg as IConnectionUseCase)?.DetectedAllAps;
            var connectedAp = allAps?.FirstOrDefault((IAccessPoint ap) => ap.IsConnected);
            // If no AP is connected, this counts the APs whose Ssid equals null.
            return allAps.FindAll((IAccessPoint ap) => ap.Ssid == connectedAp?.Ssid)?.Count;
        }, nameof(SameSsidCount));
        /// <summary>
        /// Set after the printer's AP search from the signal level of ApMatchedWithPcConnected. It
        /// is null when no AP was matched.
        /// </summary>
        public IUsageInfo ConnectedSsidSignal { get; } = new UsageInfo(nameof(ConnectedSsidSignal));

        /// <summary>
        /// Written by the two automatic CheckExecutable methods, both on success and on failure.
        /// </summary>
        public IUsageInfo ResultInductionClsBeforeSelectIF { get; } = new UsageInfo(nameof(ResultInductionClsBeforeSelectIF));

        /// <summary>
        /// Written by the two manual CheckExecutable methods with the final reason, after the
        /// manual fallback if that ran.
        /// </summary>
        public IUsageInfo ResultInductionClsAfterSelectIF { get; } = new UsageInfo(nameof(ResultInductionClsAfterSelectIF));

        /// <summary>
        /// Read through from the CLS service on every access, so it reflects the service's current
        /// value.
        /// </summary>
        public IUsageInfo IsGetSuccessfulPW
        {
            get
            {
                return this.clsService.IsGetSuccessfulPW;
            }
        }

        public bool IsMismatchFrequency
        {
            get
            {
                // Recomputed on each read from the connected APs in DetectedAllAps. When none is
                // connected, an empty list goes to the service.
                return this.clsService.IsMismatchFrequency(this.DetectedAllAps.FindAll((IAccessPoint ap) => ap.IsConnected));
            }
        }

        public bool HasDetectedTargetApByPrinter
        {
            get
            {
                // Becomes true once ApSearchByPrinter stores a matched AP in the service; before
                // any CLS AP search it depends only on the service's state.
                return this.clsService.ApMatchedWithPcConnected != null;
            }
        }

        /// <summary>
        /// Written only by TryFindTargetApInPrinterSearchResult, with the match level it reached:
        /// SSID and BSSID, SSID and compatible authentication, SSID only, or no SSID.
        /// </summary>
        public IUsageInfo DetectedTargetApByPrinter { get; } = new UsageInfo(nameof(DetectedTargetApByPrinter));

        /// <summary>
        /// Read through to the CLS service; null means the service has no value yet.
        /// </summary>
        public bool? IsInitSetupStateViaCLSConnection
        {
            get
            {
                return this.clsService.IsInitSetupStateViaCLSConnection;
            }
        }

        public bool? IsNeedRebootClsPrinter
        {
            get
            {
                return this.clsService.IsNeedRebootClsPrinter;
            }
        }

        /// <summary>
        /// Written only when a SearchAllPrintersAndAps call is cancelled. It names the unfinished
        /// searches joined by '/', for example "LAN/CLS" when the LAN and CLS searches were still
        /// running and USB had finished.
        /// </summary>
        public string InCompleteSearchProcessName { get; private set; }

        /// <summary>
        /// Filled by SearchApByPrinterCallBackAction. ConnectAndApSearchByPrinter clears it first,
        /// and ApSearchByPrinter clears it again before the full AP search.
        /// </summary>
        public List<IAccessPoint> ApsDetectedByPrinter { get; } = new List<IAccessPoint>();

        /// <summary>
        /// Filled by SearchApCallBackAction. SearchAllPrintersAndAps and SearchClsPrintersAndAps
        /// clear it; the connected-AP usage values and the CLS decision checks read it.
        /// </summary>
        public List<IAccessPoint> DetectedAllAps { get; } = new List<IAccessPoint>();

        /// <summary>
        /// An ObservableCollection, so listeners get a change notification on each addition.
        /// Additions come from search threads, and the notification is raised on the thread that
        /// adds.
        /// </summary>
        public ObservableCollection<IPrinter> DetectedAllPrinters { get; } =
            new ObservableCollection<IPrinter>();

        /// <summary>
        /// Filled by GetNicInfoCallBackAction. Several methods clear it before a service call that
        /// reports NICs again.
        /// </summary>
        public List<INic> AllNics { get; } = new List<INic>();

        /// <summary>
        /// Services are found by interface type in serviceList. The callbacks are wired here, so
        /// every search started after construction reports into this instance's lists.
        /// </summary>
        public ConnectionUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            this.lanSearchService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ISnmpLanSearchService)) as ISnmpLanSearchService);
            this.usbSearchService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IUsbSearchService)) as IUsbSearchService);
            this.clsService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ICablelessSetupService)) as ICablelessSetupService);
            this.webManualService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IWebManualService)) as IWebManualService);
            this.InisitalizeServices();
        }

        public override void Terminate()
        {
            // Adds nothing to the base termination; no service here is released separately.
            base.Terminate();
        }

        public void OpenWebManual(string url)
        {
            // The URL goes to the service unchanged; no check is made here.
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        public void CheckNicState()
        {
            // Cleared first because NIC info comes back through GetNicInfoCallBackAction, which
            // only ever appends to AllNics.
            this.AllNics.Clear();
            // UpdateNicUsageInfos reads AllNics right after this call, so the recorded counts
            // cover the NICs the callback delivered by the time GetAllNics returns.
            this.clsService.GetAllNics();
            this.UpdateNicUsageInfos();
        }

        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            // An empty password is rejected here, before the service's format check for the
            // authentication type is run.
            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException("IsNullOrEmpty(apPassword)", nameof(apPassword));
            }

            return this.clsService.CheckPasswordFormat(authentication, apPassword);
        }

        public bool ClsConnectionCheck()
        {
            // The result comes straight from the CLS service.
            return this.clsService.ClsConnectionCheck();
        }

        /// <summary>
        /// Runs the CLS connection steps and then the AP search by the printer. Its argument values
        /// normally come from a CheckExecutable method that returned Success.
        /// </summary>
        public CLSProcessResult ConnectAndApSearchByPrinter(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // Cleared so that only APs reported during this CLS session are matched.
            this.ApsDetectedByPrinter.Clear();
            this.SignalLevelOfTargetAP.UpdateByValue(apConnectedBeforeCls?.SignalLevel);
            this.IsDhcpEnableNic.UpdateByValue(executeClsNic?.IsDhcpEnable);
            this.SignalLevelOfClsPrinter.UpdateByValue(clsPrinter?.SignalLevel);
            // Each step runs only if the one before it succeeded, and the first failure picks the
            // returned result. A reserve result other than Failed counts as success.
            if (this.clsService.InitializeCls(executeClsNic, apConnectedBeforeCls, clsPrinter) == false)
            {
                return CLSProcessResult.InitializeClsFail;
            }
            else if (this.clsService.ClsExistenceCheck() == false)
            {
                return CLSProcessResult.ClsExistenceCheckFail;
            }
            else if (this.clsService.ConnectClsPrinterAndCheckInitSetupState() == false)
            {
                return CLSProcessResult.GetIpOrByeAndwaitingStateFail;
            }
            else if (this.clsService.ReserveInfraInfoToClsPrinter() == CLSReserveResult.Failed)
            {
                return CLSProcessResult.ReserveInfraInfoToClsPrinterFail;
            }

            // Tries the designated search on same-SSID channels first and falls back to a full AP
            // search; on success it may leave ApMatchedWithPcConnected set.
            var apSearchResult = this.ApSearchByPrinter(apConnectedBeforeCls);
            // Read after the AP search, because that search is what sets ApMatchedWithPcConnected.
            this.ConnectedSsidSignal?.UpdateByValue(this.clsService.ApMatchedWithPcConnected?.SignalLevel);
            if (apSearchResult == CLSProcessResult.Success)
            {
                // Called only after a successful AP search, and its return value is not used here.
                this.clsService.GetWPA3Passkeylength();
            }

            return apSearchResult;
        }

        public bool SearchSelectedSsid(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            // AllNics is emptied here, so any NIC-based check after this call sees only NICs
            // reported again through the callback.
            this.AllNics.Clear();
            // The result comes from the CLS service's search for the given AP.
            return this.clsService.SearchTargetAp(accessPoint);
        }

        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException("IsNullOrEmpty(apPassword)", nameof(apPassword));
            }

            // Both arguments are checked here before the service tries to connect to the AP with
            // the password.
            return this.clsService.ConnectApForPasswordCheck(accessPoint, apPassword);
        }

        public bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword)
        {
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            // The password is an output written by the service, so only the AP is validated here.
            return this.clsService.ConnectApForAutoPasswordCheck(accessPoint, out apPassword);
        }

        public bool ConnectApToCLSPrinter()
        {
            // Delegates to the CLS service, which uses its own stored session values.
            return this.clsService.ConnectApToCLSPrinter();
        }

        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            // The result enum comes directly from the CLS service.
            return this.clsService.DisconnectClsAndReconnectAp();
        }

        public SearchResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // All three lists are cleared before the searches start, so only results from this run
            // remain; the CLS search refills APs and NICs.
            this.DetectedAllPrinters.Clear();
            this.DetectedAllAps.Clear();
            this.AllNics.Clear();

            // The three searches use separate locks, so they run in parallel. A second call while
            // one is still running gets false from that search rather than waiting.
            Task<bool> lanSearchTask = Task.Run(() => this.SearchInfraPrintersWithLock());
            Task<bool> usbSearchTask = Task.Run(() => this.SearchUsbPrintersWithLock());
            Task<bool> clsSearchTask = Task.Run(() => this.SearchClsAndApsWithLock());
            // WhenAll completes only once all three tasks have ended, whether they succeeded,
            // returned false or faulted.
            Task<bool[]> allTasks = Task.WhenAll(lanSearchTask, usbSearchTask, clsSearchTask);

            // Polls every 10 ms. A cancel returns at once while the search tasks keep running in
            // the background and keep holding their locks.
            do
            {
                // With a null token this loop never cancels and runs until all three searches end.
                if (cancelToken == null || !cancelToken.Token.IsCancellationRequested)
                {
                    Thread.Sleep(10);
                    continue;
                }

                // Cancel but decide according that state.
                if (!lanSearchTask.IsCompleted)
                {
                    CrossModelHandler.TraceLog("lanSearchIsNotCompleted");
                    // LAN is checked first and overwrites the name; USB and CLS append with '/'
                    // when something is already there.
                    this.InCompleteSearchProcessName = "LAN";
                }

                if (!usbSearchTask.IsCompleted)
                {
                    CrossModelHandler.TraceLog("usbSearchIsNotCompleted");
                    this.InCompleteSearchProcessName = string.IsNullOrEmpty(this.InCompleteSearchProcessName) ? "USB" : (this.InCompleteSearchProcessName + "/USB");
                }

                if (!clsSearchTask.IsCompleted)
                {
                    CrossModelHandler.TraceLog("clsSearchIsNotCompleted");
                    this.InCompleteSearchProcessName = string.IsNullOrEmpty(this.InCompleteSearchProcessName) ? "CLS" : (this.InCompleteSearchProcessName + "/CLS");
                }

                return SearchResult.Cancel;
            }
            while (!allTasks.IsCompleted);

            // Finished is returned even when a task failed or returned false; the task results are
            // not checked here.
            return SearchResult.Finished;
        }

        public SearchResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // The CLS search reports printers, APs and NICs, so all three lists are reset for it.
            this.DetectedAllPrinters.Clear();
            this.DetectedAllAps.Clear();
            this.AllNics.Clear();
            // The CLS search runs on a pool thread while this thread polls for cancellation in
            // CancelablePrinterSearch.
            return this.CancelablePrinterSearch(Task.Run(() => this.SearchClsAndApsWithLock()), cancelToken);
        }

        /// <summary>
        /// Runs on the calling thread with no cancel. Failed also comes back when another USB
        /// search holds the lock.
        /// </summary>
        public SearchResult SearchUsbPrinters()
        {
            this.DetectedAllPrinters.Clear();
            if (this.SearchUsbPrintersWithLock())
            {
                return SearchResult.Finished;
            }

            return SearchResult.Failed;
        }

        public SearchResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            // Only the printer list is reset; the AP and NIC lists keep their earlier contents.
            this.DetectedAllPrinters.Clear();
            return this.CancelablePrinterSearch(Task.Run(() => this.SearchWifiInfraPrintersWithLock()), cancelToken);
        }

        public SearchResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            this.DetectedAllPrinters.Clear();
            // Same pattern as the Wi-Fi search, using the wired LAN search on the shared infra
            // lock.
            return this.CancelablePrinterSearch(Task.Run(() => this.SearchWiredInfraPrintersWithLock()), cancelToken);
        }

        /// <summary>
        /// Returns true only when the lock was taken and the service found a printer. The found
        /// printer is returned through the out parameter and is not added to DetectedAllPrinters
        /// here.
        /// </summary>
        public bool SearchPrinterByIpAddress(IPAddress ipAddress, out IPrinter printer)
        {
            IPrinter target = null;
            if (ipAddress == null)
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            this.DetectedAllPrinters.Clear();
            // The target is captured from inside the locked search. If the lock is busy, the
            // method returns false and printer is null.
            var ret = this.SearchInfraPrintersWithLockBase(() =>
            {
                target = this.lanSearchService.SearchInfraPrinterByIp(ipAddress);
                return target != null;
            });

            printer = target;
            return ret;
        }

        public bool SearchPrinterByHostName(string hostName, out IPrinter printer)
        {
            // As with the IP search, printer is null whenever the result is false.
            IPrinter target = null;
            if (string.IsNullOrEmpty(hostName))
            {
                throw new ArgumentException("IsNullOrEmpty(hostName)", nameof(hostName));
            }

            this.DetectedAllPrinters.Clear();
            var ret = this.SearchInfraPrintersWithLockBase(() =>
                {
                    target = this.lanSearchService.SearchInfraPrinterByHost(hostName);
                    return target != null;
                });
            printer = target;
            return ret;
        }

        /// <summary>
        /// On success printer is replaced by the instance found in DetectedAllPrinters. On failure,
        /// or when the USB lock is busy, printer keeps the caller's object.
        /// </summary>
        public bool SearchTargetUsbPrinter(ref IPrinter printer)
        {
            IPrinter target = printer;
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            this.DetectedAllPrinters.Clear();
            var ret = ConnectionUseCase.SearchWithLock(
                () =>
                {
                    // The wait for the device list is bounded by
                    // CoreConstants.TimeoutForQueryDeviceList.
                    if (this.usbSearchService.SearchTargetUsbPrinter(target, CoreConstants.TimeoutForQueryDeviceList))
                    {
                        // The USB service reports printers through the callback into
                        // DetectedAllPrinters; the found instance replaces the caller's printer so
                        // the caller receives the detected object.
                        foreach (var usbPrinter in this.DetectedAllPrinters)
                        {
                            if (target.IsSamePrinter(usbPrinter))
                            {
                                target = usbPrinter;
                                return true;
                            }
                        }
                    }

                    return false;
                },
                this.lockForUsbSearch);
            printer = target;
            return ret;
        }

        /// <summary>
        /// The filter is passed through unchanged and may be null. The service may replace
        /// tmpPrinter through ref.
        /// </summary>
        public bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            IPrinter tmpPrinter = printer;
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            this.DetectedAllPrinters.Clear();
            var ret = this.SearchInfraPrintersWithLockBase(() => this.lanSearchService.SearchTargetWifiLanPrinter(ref tmpPrinter, filter));
            // Whatever the service left in tmpPrinter is copied back, even on false. When the lock
            // was busy the caller's printer comes back unchanged.
            printer = tmpPrinter;
            return ret;
        }

        public bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            IPrinter tmpPrinter = printer;
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            this.DetectedAllPrinters.Clear();
            var ret = this.SearchInfraPrintersWithLockBase(() =>
            {
                // The same ref copy-in and copy-back as the Wi-Fi variant, using the wired search.
                return this.lanSearchService.SearchTargetWiredLanPrinter(ref tmpPrinter, filter);
            });
            printer = tmpPrinter;
            return ret;
        }

        public bool SearchTargetWifiLanPrinterAfterCLS(ref IPrinter printer)
        {
            // Only printers already set up through CLS are looked up again; any other printer
            // gives false at once.
            if (printer is IClsPrinter == false)
            {
                return false;
            }

            // No filter is applied, so the Wi-Fi search may return any printer the service matches
            // to the given one.
            if (!this.SearchTargetWifiLanPrinter(ref printer, null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks in order: the CLS printer must be found on the Wi-Fi LAN first, and the internet
        /// check runs only after that; for example, a printer not found gives NotFound even without
        /// internet.
        /// </summary>
        public CLSAfterChangePCSsidResult CheckConnectCLSPrinterAndInternetEnable(ref IPrinter printer)
        {
            if (!this.SearchTargetWifiLanPrinterAfterCLS(ref printer))
            {
                return CLSAfterChangePCSsidResult.NotFound;
            }
            else if (!this.clsService.IsInternetEnabled())
            {
                return CLSAfterChangePCSsidResult.InternetDisabled;
            }

            return CLSAfterChangePCSsidResult.Success;
        }

        public CLSProcessResult SendApInfoToPrinter(IAccessPoint selectedAp)
        {
            // Runs before the send; its return value is not used, and the send goes ahead in any
            // case.
            this.clsService.CheckNeedRebootClsPrinter();
            // A null selection keeps the AP that was already stored in the service.
            if (selectedAp != null)
            {
                this.clsService.ApSelectedForCls = selectedAp;
            }

            // Sends the infrastructure settings held in the service, which include
            // ApSelectedForCls.
            return this.clsService.SendInfraInfoToPrinter();
        }

        public CLSChangePCSsidResult ChangePCSsidToSelectedTemporaryInCls()
        {
            // Delegates to the CLS service. It is used for a temporary switch of the computer's
            // SSID during CLS.
            return this.clsService.ChangePCSsidToSelectedTemporary();
        }

        public CLSReconnectPCSsidResult ChangePCSsidToSelectedInCls()
        {
            // Delegates to the CLS service, which makes the switch to the selected SSID.
            return this.clsService.ChangePCSsidToSelected();
        }

        public bool ReturnPCSsidToOriginalInCls()
        {
            // Delegates to the CLS service, which switches back to the SSID the computer used
            // before.
            return this.clsService.ReturnPCSsidToOriginal();
        }

        /// <summary>
        /// Reads AllNics and DetectedAllAps as a previous search left them. For example, EnableCLS
        /// becomes Success, ProfileNoSave becomes Cancel and IPv4Disabled becomes Failure.
        /// </summary>
        public CLSInductionResult CheckExecutableAutoCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            var cLSInductionResultReason = this.CheckCommonTermsForAutoCLS(this.AllNics, out executeClsNic, out apConnectedBeforeCls);

            this.ResultInductionClsBeforeSelectIF?.UpdateByValue(cLSInductionResultReason);
            return this.ConvertToCLSInductionResult(cLSInductionResultReason);
        }

        public CLSInductionResult CheckExecutableAutoCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            executeClsNic = null;
            apConnectedBeforeCls = null;

            // Only NICs with DHCP enabled are considered. If there are none, the DhcpEnable reason
            // is recorded, which counts as an Error result.
            var dhcpNicList = this.AllNics?.FindAll(n => n.IsDhcpEnable);
            // The output values stay null when this early return is taken.
            if (dhcpNicList == null || dhcpNicList?.Count == 0)
            {
                this.ResultInductionClsBeforeSelectIF?.UpdateByValue(CLSInductionResultReason.DhcpEnable);
                return this.ConvertToCLSInductionResult(CLSInductionResultReason.DhcpEnable);
            }

            // Same rules as CheckExecutableAutoCLS, applied only to the DHCP-enabled NICs.
            var cLSInductionResultReason = this.CheckCommonTermsForAutoCLS(dhcpNicList, out executeClsNic, out apConnectedBeforeCls);

            this.ResultInductionClsBeforeSelectIF?.UpdateByValue(cLSInductionResultReason);
            return this.ConvertToCLSInductionResult(cLSInductionResultReason);
        }

        public CLSInductionResult CheckExecutableManualCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            // The automatic rules run first on all NICs. When they pass, their NIC and AP are
            // returned as they are.
            var cLSInductionResultReason = this.CheckCommonTermsForAutoCLS(this.AllNics, out executeClsNic, out apConnectedBeforeCls);
            if (cLSInductionResultReason != CLSInductionResultReason.EnableCLS)
            {
                // The manual rules are looser and only run when the automatic rules fail. Their
                // output values replace the ones from the automatic check.
                cLSInductionResultReason = this.CheckCommonTermsForManualCLS(this.AllNics, out executeClsNic, out apConnectedBeforeCls);
            }

            // The manual checks write to the after-select-IF statistic, while the automatic checks
            // write to the before-select-IF one.
            this.ResultInductionClsAfterSelectIF.UpdateByValue(cLSInductionResultReason);
            return this.ConvertToCLSInductionResult(cLSInductionResultReason);
        }

        public CLSInductionResult CheckExecutableManualCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            executeClsNic = null;
            apConnectedBeforeCls = null;

            // The same DHCP filter as the automatic variant. Both the automatic and the manual
            // rules then see only DHCP-enabled NICs, although the manual connected check still
            // reads AllNics.
            var dhcpNicList = this.AllNics?.FindAll(n => n.IsDhcpEnable);
            if (dhcpNicList == null || dhcpNicList?.Count == 0)
            {
                this.ResultInductionClsAfterSelectIF.UpdateByValue(CLSInductionResultReason.DhcpEnable);
                return this.ConvertToCLSInductionResult(CLSInductionResultReason.DhcpEnable);
            }

            var cLSInductionResultReason = this.CheckCommonTermsForAutoCLS(dhcpNicList, out executeClsNic, out apConnectedBeforeCls);
            if (cLSInductionResultReason != CLSInductionResultReason.EnableCLS)
            {
                cLSInductionResultReason = this.CheckCommonTermsForManualCLS(dhcpNicList, out executeClsNic, out apConnectedBeforeCls);
            }

            this.ResultInductionClsAfterSelectIF.UpdateByValue(cLSInductionResultReason);
            return this.ConvertToCLSInductionResult(cLSInductionResultReason);
        }

        public void OpenLocationService()
        {
            // Delegates to the CLS service, which opens the location service.
            this.clsService.OpenLocationService();
        }

        public bool IsDeniedLocationService()
        {
            // When the setup helper has run elevated, a denial seen by the other process also
            // counts as denied.
            return
                IsSetupHeleperExecuted() ?
                this.IsDeniedLocationServiceWithCheckFromOtherProcess() :
                this.clsService?.IsDeniedLocationService() ?? false;
        }

        private bool IsDeniedLocationServiceWithCheckFromOtherProcess()
        {
            // Both queries are null-safe: when clsService is null, each gives false.
            var isDenied = this.clsService?.IsDeniedLocationService() ?? false;
            var isDeniedForOtherProcess = this.clsService?.IsDeniedLocationServiceForOtherProcess() ?? false;
            // Uses the non-short-circuit OR, though both values are already evaluated above.
            return isDenied | isDeniedForOtherProcess;
        }

        private static bool IsSetupHeleperExecuted()
        {
            // Looks in shared storage for the execute record whose AppID is the setup helper's. A
            // record that is not an INSPHExecuteInfo gives null.
            var setupHelperExecutes =
                    StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly().FirstOrDefault(
                    i => i.AppID == CoreConstants.SetupHelperAppID) as INSPHExecuteInfo;
            // False when the helper has no record or its IsRunAs is not set to true.
            return setupHelperExecutes?.IsRunAs ?? false; ;
        }

        /// <summary>
        /// Waits on one search task and turns its outcome into a SearchResult. On cancel the task
        /// keeps running and holds its search lock until it ends.
        /// </summary>
        private SearchResult CancelablePrinterSearch(Task<bool> t, CancellationTokenSource cancelToken)
        {
            if (t == null)
            {
                throw new ArgumentNullException(nameof(t));
            }

            // Same polling loop as SearchAllPrintersAndAps. A null token means the search cannot
            // be cancelled and this waits until the task completes.
            do
            {
                if (cancelToken == null || !cancelToken.Token.IsCancellationRequested)
                {
                    Thread.Sleep(10);
                    continue;
                }

                // Cancel but decide according that state.
                return SearchResult.Cancel;
            }
            while (!t.IsCompleted);

            // A task that threw reports Faulted and is turned into Failed rather than rethrown to
            // the caller.
            switch (t.Status)
            {
                case TaskStatus.RanToCompletion:
                    // A search that completed but returned false, for example because its lock was
                    // busy, gives Failed.
                    if (t.Result)
                    {
                        return SearchResult.Finished;
                    }

                    return SearchResult.Failed;
                case TaskStatus.Faulted:
                    CrossModelHandler.TraceLog("t.Status is Faulted");
                    return SearchResult.Failed;
                // Other final states, such as Canceled, also give Failed.
                default:
                    CrossModelHandler.TraceLog("t.Status is Execption");
                    return SearchResult.Failed;
            }
        }

        private void InisitalizeServices()
        {
            // The LAN, USB and CLS services share one printer callback, so printers from every
            // source go into DetectedAllPrinters.
            this.lanSearchService.SearchCallBackAction = SearchPrinterCallBackAction;
            this.usbSearchService.SearchCallBackAction = SearchPrinterCallBackAction;
            this.clsService.SearchClsCallBackAction = SearchPrinterCallBackAction;
            // NIC and AP results get their own callbacks, which fill AllNics, DetectedAllAps and
            // ApsDetectedByPrinter.
            this.clsService.GetNicInfoCallBackAction = this.GetNicInfoCallBackAction;
            this.clsService.SearchApCallBackAction = this.SearchApCallBackAction;
            this.clsService.SearchApByPrinterCallBackAction = this.SearchApByPrinterCallBackAction;
        }

        /// <summary>
        /// Printers are reported from several search threads at once, so additions to the shared
        /// collection are serialized on syncObject.
        /// </summary>
        private void SearchPrinterCallBackAction(IPrinter printer)
        {
            // A null report is dropped and never reaches the collection.
            if (printer != null)
            {
                lock (this.syncObject)
                {
                    this.DetectedAllPrinters.Add(printer);
                }
            }
        }

        /// <summary>
        /// Unlike printer results, AP and NIC results are added without a lock.
        /// </summary>
        private void SearchApCallBackAction(IAccessPoint ap)
        {
            if (ap != null)
            {
                this.DetectedAllAps.Add(ap);
            }
        }

        private void SearchApByPrinterCallBackAction(IAccessPoint ap)
        {
            if (ap != null)
            {
                // This list holds APs that the printer reports during CLS, as opposed to the
                // computer's own AP scan in DetectedAllAps.
                this.ApsDetectedByPrinter.Add(ap);
            }
        }

        private void GetNicInfoCallBackAction(INic nic)
        {
            if (nic != null)
            {
                // Null NIC reports are dropped; duplicates are not filtered.
                this.AllNics.Add(nic);
            }
        }

        /// <summary>
        /// Returns Success when a designated search finds the computer's AP or when the full search
        /// reports any AP; otherwise SearchApFailed.
        /// </summary>
        private CLSProcessResult ApSearchByPrinter(IAccessPoint apConnectedBeforeCls)
        {
            // Update supportAuthOfHostSsid before Designated AP Search.
            this.clsService.CheckAPSearchSupportBSSID();

            if (this.ShouldDesignatedAPSearch())
            {
                // Designated land printer's AP Search.
                // Order by AP-Channel(ConnectedBeforeCls-AP) ** 2.
                var sameSsidAps = this.DetectedAllAps.FindAll(ap => ap.Ssid == apConnectedBeforeCls?.Ssid);
                // Tries the same-SSID APs nearest in channel first, ordered by the squared channel
                // difference. For example, with the computer on channel 6, channel 5 or 7 gives 1,
                // channel 1 gives 25 and channel 11 gives 25. The subtraction is done in long so
                // it cannot overflow before squaring.
                var orderedApList = sameSsidAps?.OrderBy(ap =>
                {
                    // Uses apConnectedBeforeCls without a null check; this is only reached when
                    // sameSsidAps is non-empty, which needs an AP whose Ssid equals that of
                    // apConnectedBeforeCls.
                    var channelDiff = (long)ap.Channel - (long)apConnectedBeforeCls.Channel;
                    return channelDiff * channelDiff;
                });
                if (orderedApList != null)
                {
                    foreach (var ap in orderedApList)
                    {
                        // TryFindTargetApInPrinterSearchResult looks in ApsDetectedByPrinter, the
                        // list the printer AP callback fills. The list is not cleared between
                        // designated attempts, so APs reported for earlier channels still count.
                        var designatedAPSearchResult = this.clsService.DesignatedAPSearch(ap);
                        if (designatedAPSearchResult == DesignatedCLSApSearchResult.Success)
                        {
                            // A designated search can succeed and still report no matching AP; the
                            // loop then moves on to the next channel candidate.
                            if (!this.TryFindTargetApInPrinterSearchResult(out var matchedAP))
                            {
                                continue;
                            }

                            // Storing the match in the service is what
                            // HasDetectedTargetApByPrinter and ConnectedSsidSignal read later.
                            this.clsService.ApMatchedWithPcConnected = matchedAP;
                            return CLSProcessResult.Success;
                        }
                        else if (designatedAPSearchResult == DesignatedCLSApSearchResult.FrequencyMismatched)
                        {
                            // A band the printer does not support ends CLS setup at once and skips the
                            // full AP search below.
                            return CLSProcessResult.SearchApFailed;
                        }
                        else if (designatedAPSearchResult == DesignatedCLSApSearchResult.Failed)
                        {
                            // Coninue to search with other access point information.
                        }
                        else if (designatedAPSearchResult == DesignatedCLSApSearchResult.UnsupportedForTargetApSearch)
                        {
                            // A printer that cannot search by SSID only stops the designated search; the
                            // full AP search below still runs.
                            break;
                        }
                    }
                }
            }

            // Full AP Search
            this.ApsDetectedByPrinter.Clear();
            // Success only needs the full search to report at least one AP. A matched target AP is
            // optional, so ApMatchedWithPcConnected may stay unset.
            if (this.clsService.FullApSearch() && this.ApsDetectedByPrinter.Count > 0)
            {
                // Uses the same matching rules as the designated path, and records the match level
                // in DetectedTargetApByPrinter.
                if (this.TryFindTargetApInPrinterSearchResult(out var matchedAP))
                {
                    this.clsService.ApMatchedWithPcConnected = matchedAP;
                }

                return CLSProcessResult.Success;
            }

            return CLSProcessResult.SearchApFailed;
        }

        /// <summary>
        /// Three gates, checked in order: the printer's support flag, the number of
        /// wireless-connected NICs, and at least one enabled NIC that is wireless-connected.
        /// </summary>
        private bool ShouldDesignatedAPSearch()
        {
            // A null value (not known) does not block the designated search; only an explicit
            // false does.
            var supportAuthOfHostSsid = this.clsService.IsPrinterSupportAuthOfHostSsidByReserveInfraInfo;
            if (supportAuthOfHostSsid.HasValue && !supportAuthOfHostSsid.Value)
            {
                return false;
            }

            // More than one NIC connected to wireless makes the target AP ambiguous, so only the
            // full search runs.
            if (this.AllNics.FindAll(n => n.IsConnectedWlan)?.Count > 1)
            {
                return false;
            }

            // Exists on an empty list gives false, so having no enabled NIC also skips the
            // designated search.
            supportAuthOfHostSsid = this.AllNics.FindAll(n => n.IsEnabled)?.Exists(n => n.IsConnectedWlan);
            if (supportAuthOfHostSsid.HasValue && !supportAuthOfHostSsid.Value)
            {
                return false;
            }

            return true;
        }

        private bool SearchUsbPrintersWithLock()
        {
            // The USB list search and SearchTargetUsbPrinter share lockForUsbSearch, so they never
            // overlap.
            return ConnectionUseCase.SearchWithLock(() => this.usbSearchService.SearchUsbPrinters(CoreConstants.TimeoutForQueryDeviceList), this.lockForUsbSearch);
        }

        private bool SearchClsAndApsWithLock()
        {
            // The statistics are updated inside the lock, right after the search, so they reflect
            // the NICs and APs this search just reported.
            return ConnectionUseCase.SearchWithLock(
                () =>
                {
                    var ret = this.clsService.SearchClsAndAps();
                    this.UpdateNicUsageInfos();
                    this.UpdateSsidUsageInfos();
                    return ret;
                },
                this.lockForClsSearch);
        }

        /// <summary>
        /// Every infra search shares lockForInfraSearch: all, Wi-Fi, wired, by IP, by host and
        /// target searches. Only one of them can run at a time.
        /// </summary>
        private bool SearchInfraPrintersWithLockBase(Func<bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }

            return ConnectionUseCase.SearchWithLock(() => func.Invoke(), this.lockForInfraSearch);
        }

        private bool SearchInfraPrintersWithLock()
        {
            return this.SearchInfraPrintersWithLockBase(() =>
            {
                var asyncResult = this.lanSearchService.SearchInfraPrintersAsync();
                // Blocks the thread until the async LAN search ends. A failure comes out of Wait
                // as an AggregateException, which makes the surrounding Task.Run task Faulted.
                asyncResult.Wait();

                return asyncResult.Result;
            });
        }

        private bool SearchWifiInfraPrintersWithLock()
        {
            return this.SearchInfraPrintersWithLockBase(() =>
            {
                var asyncResult = this.lanSearchService.SearchWifiInfraPrintersAsync();
                // Same blocking wait as the full infra search, for the Wi-Fi-only search.
                asyncResult.Wait();

                return asyncResult.Result;
            });
        }

        private bool SearchWiredInfraPrintersWithLock()
        {
            return this.SearchInfraPrintersWithLockBase(() =>
            {
                var asyncResult = this.lanSearchService.SearchWiredInfraPrintersAsync();
                // Same blocking wait, for the wired-only search.
                asyncResult.Wait();

                return asyncResult.Result;
            });
        }

        /// <summary>
        /// Runs func only while holding lockObject and returns its result; it returns false when
        /// the lock is held by another search.
        /// </summary>
        private static bool SearchWithLock(Func<bool> func, object lockObject)
        {
            var result = false;
            // Tries the lock with a zero wait, so a search of the same kind that is already
            // running makes this call return false at once instead of queuing behind it.
            Monitor.TryEnter(lockObject, 0, ref result);
            if (!result)
            {
                CrossModelHandler.TraceLog("Search Failed while locked");
                Thread.Sleep(10);
                return false;
            }

            try
            {
                // A null func gives false, and the finally block still releases the lock.
                return func != null ? func.Invoke() : false;
            }
            finally
            {
                // Exit sits in finally, so the lock is released even when func throws. The
                // exception still propagates to the caller.
                Monitor.Exit(lockObject);
            }
        }

        private void UpdateNicUsageInfos()
        {
            // The counts are evaluated against this instance, so they read AllNics as it stands at
            // this moment.
            this.WirelessNicCount.UpdateByFunc(this);
            // Stores a copy, so later changes to AllNics do not alter the recorded list.
            this.LatestNicList.UpdateByValue(new List<INic>(this.AllNics));
            this.WiredNicCount.UpdateByFunc(this);
        }

        private void UpdateSsidUsageInfos()
        {
            // All four values read DetectedAllAps, so they need to run after the CLS search has
            // reported APs.
            this.ConnectedSsidFrequency.UpdateByFunc(this);
            this.ConnectedSsidChannel.UpdateByFunc(this);
            this.ConnectedSsidEncrypt.UpdateByFunc(this);
            this.SameSsidCount.UpdateByFunc(this);
        }

        /// <summary>
        /// Narrows the NICs to wireless-connected ones, then to IPv4-enabled ones, then picks the
        /// first NIC whose connected SSID has a usable AP. For example, NIC A is wireless-connected
        /// to SSID X with IPv4, and X appears in DetectedAllAps with a saved profile: the result is
        /// EnableCLS with A and that AP.
        /// </summary>
        private CLSInductionResultReason CheckCommonTermsForAutoCLS(List<INic> inputNicList, out INic resultNic, out IAccessPoint resultAp)
        {
            resultNic = null;
            resultAp = null;

            // A null input list leads to WirelessNicNoConnect rather than an exception.
            var nicList = inputNicList?.FindAll(n => n.IsConnectedWlan);
            if (nicList == null || nicList?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.WirelessNicNoConnect");
                return CLSInductionResultReason.WirelessNicNoConnect;
            }

            // Select NIC that has ipv4 settings.
            nicList = nicList?.FindAll(n => n.IsIpv4Enable);
            if (nicList == null || nicList?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.IPv4Disabled");
                return CLSInductionResultReason.IPv4Disabled;
            }

            IAccessPoint tmpAp = null;

            // Select NIC that has Entered PW.
            var tmpNic = nicList?.Find(n =>
            {
                tmpAp = this.DetectedAllAps?.Find(a =>
            {
                // An AP is usable when a saved profile exists for it or it uses Open
                // authentication, so no password has to be entered.
                return (n.ConnectSsid == a.Ssid) && (a.ExistProfile || (a.Authentication == ApPassAuthentication.Open));
            });

                if (tmpAp == null)
                {
                    return false;
                }

                CrossModelHandler.TraceLog("★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：tmpAp is Detected!!!!");
                CrossModelHandler.TraceLog("tmpNic.ConnectSsid is " + n.ConnectSsid);
                CrossModelHandler.TraceLog($"tmpNic.IsConnected is {n.IsConnected}");
                CrossModelHandler.TraceLog($"tmpNic.IsConnectedWlan is {n.IsConnectedWlan}");
                CrossModelHandler.TraceLog($"tmpNic.NicType is {n.NicType}");
                CrossModelHandler.TraceLog("tmpAp.ConnectSsid is " + tmpAp.Ssid);
                CrossModelHandler.TraceLog($"tmpAp.ExistProfile is {tmpAp.ExistProfile}");
                CrossModelHandler.TraceLog($"tmpAp.Authentication is {tmpAp.Authentication}");
                CrossModelHandler.TraceLog("★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★");

                return true;
            });

            if (tmpNic == null)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.ProfileNoSave");
                return CLSInductionResultReason.ProfileNoSave;
            }

            resultNic = tmpNic;
            resultAp = tmpAp;

            CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.EnableCLS");
            return CLSInductionResultReason.EnableCLS;
        }

        /// <summary>
        /// A looser fallback for the manual path. It needs some connected NIC, then an enabled
        /// wireless NIC with IPv4, then either a disconnected one of those NICs or a connected one
        /// whose SSID has a usable AP.
        /// </summary>
        private CLSInductionResultReason CheckCommonTermsForManualCLS(List<INic> inputNicList, out INic resultNic, out IAccessPoint resultAp)
        {
            resultNic = null;
            resultAp = null;

            // The connected check looks at every NIC in AllNics, not at inputNicList, so a
            // connected NIC that is not DHCP-enabled still passes it.
            var connectedNicList = this.AllNics.FindAll(n => n.IsConnected);
            if (connectedNicList == null || connectedNicList?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.NicNoConnect");
                return CLSInductionResultReason.NicNoConnect;
            }

            // Here enabled wireless NICs are taken from the input list whether or not they are
            // connected.
            var nicList = inputNicList?.FindAll(n => ((n.NicType == NicType.NicTypeWireless) && n.IsEnabled));
            if (nicList == null || nicList?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.WirelessNicDisable");
                return CLSInductionResultReason.WirelessNicDisable;
            }

            // Select NIC that has ipv4 settings.
            nicList = nicList?.FindAll(n => n.IsIpv4Enable);
            if (nicList == null || nicList?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.IPv4Disabled");
                return CLSInductionResultReason.IPv4Disabled;
            }

            IAccessPoint tmpAp = null;

            // Select NIC that has Entered PW.
            var tmpNic = nicList?.Find(n =>
            {
                // An enabled wireless NIC that is not connected is accepted with no AP, so
                // resultAp can be null when EnableCLS is returned.
                if (!n.IsConnected)
                {
                    CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：ConnectedAP is Detected!!!!");
                    return true;
                }
                else
                {
                    tmpAp = this.DetectedAllAps?.Find(a =>
                    {
                        // The same usable-AP rule as the automatic check: a saved profile or Open
                        // authentication.
                        return (n.ConnectSsid == a.Ssid) && (a.ExistProfile || (a.Authentication == ApPassAuthentication.Open));
                    });

                    if (tmpAp == null)
                    {
                        return false;
                    }

                    CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：tmpAp is Detected!!!!");
                    return true;
                }
            });

            if (tmpNic == null)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.ProfileNoSave");
                return CLSInductionResultReason.ProfileNoSave;
            }

            resultNic = tmpNic;
            resultAp = tmpAp;

            CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.EnableCLS");
            return CLSInductionResultReason.EnableCLS;
        }

        /// <summary>
        /// Reduces the detailed reason to the coarse result the caller acts on: success, cancel (no
        /// saved profile) or failure.
        /// </summary>
        private CLSInductionResult ConvertToCLSInductionResult(CLSInductionResultReason cLSInductionResultReason)
        {
            switch (cLSInductionResultReason)
            {
                case CLSInductionResultReason.EnableCLS:
                    return CLSInductionResult.Success;
                case CLSInductionResultReason.ProfileNoSave:
                    return CLSInductionResult.Cancel;
                case CLSInductionResultReason.WirelessNicNoConnect:
                case CLSInductionResultReason.IPv4Disabled:
                case CLSInductionResultReason.NicNoConnect:
                case CLSInductionResultReason.WirelessNicDisable:
                case CLSInductionResultReason.DhcpEnable:
                    return CLSInductionResult.Failure;
            }

            // Any reason not listed above maps to Empty.
            return CLSInductionResult.Empty;
        }

        /// <summary>
        /// Decides whether an AP reported by the printer uses authentication compatible with the
        /// computer's AP before CLS. For example, a computer on Wpa2Psk accepts WpaWpa2mixPsk,
        /// Wpa2Psk and Wpa2Wpa3mixPsk. Other authentication values of the computer's AP give false.
        /// </summary>
        private bool IsMatchAuthentication(IAccessPoint apDetectedByPrinter)
        {
            if (apDetectedByPrinter == null)
            {
                return false;
            }

            // Without the pre-CLS AP's authentication, no printer-reported AP counts as
            // compatible.
            var authentication = this.clsService.ApConnectedBeforeCls?.Authentication;
            if (!authentication.HasValue)
            {
                return false;
            }

            switch (authentication.Value)
            {
                case ApPassAuthentication.Open:
                    // Open only matches when the computer's AP also reports zero encryption.
                    if ((this.clsService.ApConnectedBeforeCls?.Encryption == 0) && apDetectedByPrinter.Authentication == ApPassAuthentication.Open)
                    {
                        return true;
                    }

                    break;
                case ApPassAuthentication.WpaPsk:
                    // A WPA computer AP also accepts a printer-reported WPA/WPA2 mixed AP.
                    if (apDetectedByPrinter.Authentication == ApPassAuthentication.WpaPsk ||
                        apDetectedByPrinter.Authentication == ApPassAuthentication.WpaWpa2mixPsk)
                    {
                        return true;
                    }

                    break;
                case ApPassAuthentication.Wpa2Psk:
                    if (apDetectedByPrinter.Authentication == ApPassAuthentication.WpaWpa2mixPsk ||
                        apDetectedByPrinter.Authentication == ApPassAuthentication.Wpa2Psk ||
                        apDetectedByPrinter.Authentication == ApPassAuthentication.Wpa2Wpa3mixPsk)
                    {
                        return true;
                    }

                    break;
                case ApPassAuthentication.Wpa3Sae:
                    // A WPA3 computer AP accepts only WPA3 or WPA2/WPA3 mixed.
                    if (apDetectedByPrinter.Authentication == ApPassAuthentication.Wpa2Wpa3mixPsk ||
                        apDetectedByPrinter.Authentication == ApPassAuthentication.Wpa3Sae)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Tries the strongest match first: SSID and BSSID when the service asks for it, then SSID
        /// with compatible authentication. Each outcome is recorded in DetectedTargetApByPrinter.
        /// </summary>
        private bool TryFindTargetApInPrinterSearchResult(out IAccessPoint targetApDetectedByPrinter)
        {
            targetApDetectedByPrinter = null;

            // Without the AP the computer used before CLS there is nothing to match against, so no
            // statistic is recorded.
            if (this.clsService.ApConnectedBeforeCls == null)
            {
                return false;
            }

            // An empty printer result also returns without recording a statistic.
            if (this.ApsDetectedByPrinter.Count <= 0)
            {
                return false;
            }

            // Find same Ssid and Bssid oneconnectedap.
            if (this.clsService.IsBSSIDCompareNeeded)
            {
                // When the BSSID compare is needed, an AP must match both the SSID and the MAC
                // address of the AP the computer used before CLS; the MAC text is compared without
                // regard to case.
                targetApDetectedByPrinter = this.ApsDetectedByPrinter.FirstOrDefault(ap =>
                    ap.Ssid == this.clsService.ApConnectedBeforeCls.Ssid &&
                    string.Equals(ap.MacAddress, this.clsService.ApConnectedBeforeCls.MacAddress, StringComparison.OrdinalIgnoreCase));
                if (targetApDetectedByPrinter != null)
                {
                    CrossModelHandler.TraceLog($"Found AP with matching SSID and MAC address to ApConnectedBeforeCls");
                    this.DetectedTargetApByPrinter.UpdateByValue(MatchApWithPcConnectedResult.SsidAndBssidMatched);

                    return true;
                }
            }

            // Find same Ssid and compatible Authentication oneconnectedap.
            targetApDetectedByPrinter = this.ApsDetectedByPrinter.FirstOrDefault(ap =>
                ap.Ssid == this.clsService.ApConnectedBeforeCls.Ssid &&
                this.IsMatchAuthentication(ap));
            if (targetApDetectedByPrinter != null)
            {
                CrossModelHandler.TraceLog("Found AP with matching SSID and authentication to ApConnectedBeforeCls");
                this.DetectedTargetApByPrinter.UpdateByValue(MatchApWithPcConnectedResult.SsidMatchedAndCompatibleAuthentication);

                return true;
            }

            // No match is returned here, but the statistic still records whether at least the SSID
            // was seen by the printer.
            if (this.ApsDetectedByPrinter.Exists(ap => ap.Ssid == this.clsService.ApConnectedBeforeCls.Ssid))
            {
                this.DetectedTargetApByPrinter.UpdateByValue(MatchApWithPcConnectedResult.OnlySsidMatched);
            }
            else
            {
                this.DetectedTargetApByPrinter.UpdateByValue(MatchApWithPcConnectedResult.NoSsidMatched);
            }

            return false;
        }
    }
}
