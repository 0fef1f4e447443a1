using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupObjects;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The connection screens' use case over the core's connection use case: it keeps the printers found (one
    /// object per printer, however many ways it was found), the target printer and the access points of
    /// cableless setup, and turns the core's results into the screens' results.
    /// </summary>
    public class MSetupConnectionUseCase : MSetupUseCaseBase, IMSetupConnectionUseCase
    {
        private readonly IConnectionUseCase connectionUseCase;

        /// <summary>
        /// Holds each printer only once, compared by IsSamePrinter rather than by reference.
        /// </summary>
        private readonly List<IMSetupPrinter> ignorePrinters = new List<IMSetupPrinter>();

        private IMSetupPrinter targetPrinter;

        private IMSetupAccessPoint apConnectedBeforeCls;

        private IMSetupAccessPoint apSelectedForCls;

        private ObservableCollection<IMSetupPrinter> detectedAllPrinters = new ObservableCollection<IMSetupPrinter>();

        private ConnectAllIF selectedIF;

        private INic executeClsNic;

        /// <summary>
        /// Receives the core's printer list changes. It defaults to
        /// DetectedPrinters_CollectionChanged and can be replaced.
        /// </summary>
        private Action<object, NotifyCollectionChangedEventArgs> actionDetectedAllPrinters;

        public MSetupConnectionUseCase(object useCase)
            : base(useCase)
        {
            // This is null when the object is not a connection use case. The flag properties then
            // give false, but every method that calls it directly needs it set.
            this.connectionUseCase = useCase as IConnectionUseCase;
            this.actionDetectedAllPrinters = this.DetectedPrinters_CollectionChanged;
            if (this.connectionUseCase != null)
            {
                // Each printer the core finds is handed to the current action (the USetup use case sets its own).
                this.connectionUseCase.DetectedAllPrinters.CollectionChanged += (sender, e) => this.ActionDetectedAllPrinters?.Invoke(sender, e);
            }
        }

        public IMSetupPrinter TargetPrinter
        {
            get => this.targetPrinter;
            set
            {
                // Storage changes only on a real change to a core printer; setting null or a
                // non-IPrinter keeps the stored printer.
                if (this.SetProperty(ref this.targetPrinter, value) && value is IPrinter printer)
                {
                    // The target is what the later steps (driver, registration, hand-back) set up.
                    StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                    // Clearing first leaves storage holding exactly one printer, the target.
                    StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
                }
            }
        }

        public IMSetupAccessPoint ApConnectedBeforeCls
        {
            get => this.apConnectedBeforeCls;
            set => this.SetProperty(ref this.apConnectedBeforeCls, value);
        }

        public IMSetupAccessPoint ApSelectedForCls
        {
            get => this.apSelectedForCls;
            set => this.SetProperty(ref this.apSelectedForCls, value);
        }

        public ObservableCollection<IMSetupPrinter> DetectedAllPrinters
        {
            get => this.detectedAllPrinters;
            set => this.SetProperty(ref this.detectedAllPrinters, value);
        }

        public IReadOnlyList<IMSetupPrinter> IgnorePrinters => this.ignorePrinters;

        public List<IMSetupAccessPoint> ApsDetectedByPrinter { get; } = new List<IMSetupAccessPoint>();

        public IMSetupIPSearchInfo IPSearchInfo { get; private set; }

        public IUsageInfo SelectedIFStr { get; } = new UsageInfo(nameof(SelectedIFStr));

        public IUsageInfo TargetDeviceID { get; } = new UsageInfo(nameof(TargetDeviceID));

        public IUsageInfo ClsFailResult { get; } = new UsageInfo(nameof(ClsFailResult));

        public ConnectAllIF SelectedIF
        {
            get => this.selectedIF;
            set => this.SetProperty(ref this.selectedIF, value);
        }

        public int CountConnectedWifiNic { get; private set; }

        public WifiNicState LatestWifiNicState { get; private set; }

        public WiredNicState LatestWiredNicState { get; private set; }

        public bool HasDetectedTargetApByPrinter => this.connectionUseCase?.HasDetectedTargetApByPrinter ?? false;

        public bool IsMismatchFrequency => this.connectionUseCase?.IsMismatchFrequency ?? false;

        public bool IsInitSetupStateViaCLSConnection => this.connectionUseCase?.IsInitSetupStateViaCLSConnection ?? false;

        public bool IsNeedRebootClsPrinter => this.connectionUseCase?.IsNeedRebootClsPrinter ?? false;

        public INic ExecuteClsNic
        {
            get => this.executeClsNic;
            set => this.SetProperty(ref this.executeClsNic, value);
        }

        public Action<object, NotifyCollectionChangedEventArgs> ActionDetectedAllPrinters
        {
            get => this.actionDetectedAllPrinters;
            set => this.SetProperty(ref this.actionDetectedAllPrinters, value);
        }

        /// <summary>
        /// Null when the target is not an MSetupPrinter, so the members using it then act as if
        /// there were no target.
        /// </summary>
        private MSetupPrinter Target => this.TargetPrinter as MSetupPrinter;

        public void CheckNicState()
        {
            // Refreshes the core's NICs before AllNics is read.
            this.connectionUseCase.CheckNicState();
            var nics = this.connectionUseCase.AllNics;
            var wifiNics = nics.Where(nic => nic.NicType == NicType.NicTypeWireless).ToList();
            var wiredNics = nics.Where(nic => nic.NicType == NicType.NicTypeWired).ToList();
            this.CountConnectedWifiNic = wifiNics.Count(nic => nic.IsConnectedWlan);
            // Checked in order. For example, one disabled and one enabled but unconnected Wi-Fi
            // NIC give NotConnected, and DisabledInWindows needs every one disabled.
            this.LatestWifiNicState = wifiNics.Count == 0 ? WifiNicState.None
                : this.CountConnectedWifiNic > 0 ? WifiNicState.Connected
                : wifiNics.All(nic => !nic.IsEnabled) ? WifiNicState.DisabledInWindows
                : WifiNicState.NotConnected;
            this.LatestWiredNicState = wiredNics.Count == 0 ? WiredNicState.None
                : wiredNics.Any(nic => nic.IsConnected) ? WiredNicState.Connected
                : WiredNicState.NotConnected;
        }

        public bool CheckPasswordFormat(IMSetupAccessPoint msetupAp, string apPassword)
        {
            var accessPoint = MSetupAccessPoint.ToCore(msetupAp);
            // An empty password fails without asking the core.
            return accessPoint != null && !string.IsNullOrEmpty(apPassword)
                && this.connectionUseCase.CheckPasswordFormat(accessPoint.Authentication, apPassword);
        }

        public ViewProcessResult CheckTargetNetworkPrinterConnection()
        {
            // Wired search only when the target was found on the wired LAN; the Wi-Fi search
            // itself falls back to wired.
            return this.Target?.IsWiredLanConnected == true ? this.SearchTargetWiredLanPrinter() : this.SearchTargetWifiLanPrinter();
        }

        public bool ClsConnectionCheck() => this.connectionUseCase.ClsConnectionCheck();

        public ViewProcessResult ConnectAndApSearchByPrinter()
        {
            var result = this.connectionUseCase.ConnectAndApSearchByPrinter(
                this.ExecuteClsNic, MSetupAccessPoint.ToCore(this.ApConnectedBeforeCls), this.Target?.ClsPrinter as IClsPrinter);
            // The access points are refilled even when the search fails, so they always match the
            // last search.
            this.ApsDetectedByPrinter.Clear();
            this.ApsDetectedByPrinter.AddRange(this.connectionUseCase.ApsDetectedByPrinter.Select(ap => new MSetupAccessPoint(ap)));
            if (result != CLSProcessResult.Success)
            {
                // The failure reason is recorded as the result's enum name.
                this.ClsFailResult.UpdateByValue(result.ToString());
                return ViewProcessResult.Failure;
            }

            return ViewProcessResult.Success;
        }

        public ViewProcessResult ConnectApForPasswordCheck(IMSetupAccessPoint msetupAp, string apPassword)
        {
            var accessPoint = MSetupAccessPoint.ToCore(msetupAp);
            return ToResult(accessPoint != null && !string.IsNullOrEmpty(apPassword)
                && this.connectionUseCase.ConnectApForPasswordCheck(accessPoint, apPassword));
        }

        public IMSetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken) => this.DetectSpecificClsPrinter(cancelToken, false);

        public IMSetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken) => this.DetectSpecificClsPrinter(cancelToken, true);

        public ViewProcessResult DisconnectClsAndReconnectAp()
        {
            var result = this.connectionUseCase.DisconnectClsAndReconnectAp();
            // Both a reconnected access point and a cableless-only disconnect count as success.
            return ToResult(result == CLSDisconnectResult.Reconnected_AP || result == CLSDisconnectResult.Disconnected_CLSOnly);
        }

        public AppCLSInductionResult IsInductionToCLSAfterSelectIF()
        {
            var result = this.connectionUseCase.CheckExecutableManualCLS(out var nic, out var accessPoint);
            return this.TakeInductionResult(result, nic, accessPoint);
        }

        public AppCLSInductionResult IsInductionToCLSBeforeSelectIF()
        {
            var result = this.connectionUseCase.CheckExecutableAutoCLS(out var nic, out var accessPoint);
            return this.TakeInductionResult(result, nic, accessPoint);
        }

        public void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true)
        {
            // Passes null when the device ID is not wanted, and an empty string when it is wanted
            // but there is no target. No page opens for an empty URL.
            var url = CreateWebManualUrl(webManualType, isNeedDeviceID ? this.TargetPrinter?.DeviceID ?? string.Empty : null);
            if (!string.IsNullOrEmpty(url))
            {
                this.connectionUseCase.OpenWebManual(url);
            }
        }

        public ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken) =>
            this.ToSearchResult(this.connectionUseCase.SearchAllPrintersAndAps(cancelToken));

        public ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken) =>
            this.ToSearchResult(this.connectionUseCase.SearchClsPrintersAndAps(cancelToken));

        public ViewProcessResult SearchSelectedSsid(IMSetupAccessPoint msetupAp)
        {
            var accessPoint = MSetupAccessPoint.ToCore(msetupAp);
            return ToResult(accessPoint != null && this.connectionUseCase.SearchSelectedSsid(accessPoint));
        }

        public ViewProcessResult SearchTargetPrinterByIpAddress(IMSetupIPSearchInfo iPSearchInfo)
        {
            // Kept before checking, so a blank or null entry still replaces the previous search
            // info.
            this.IPSearchInfo = iPSearchInfo;
            if (string.IsNullOrWhiteSpace(iPSearchInfo?.Address))
            {
                return ViewProcessResult.Failure;
            }

            IPrinter printer = null;
            // Host names are searched by name. Any other type must parse as an address, and one
            // that does not fails without a search.
            var found = iPSearchInfo.IpSearchType == IPSearchType.Hostname
                ? this.connectionUseCase.SearchPrinterByHostName(iPSearchInfo.Address, out printer)
                : IPAddress.TryParse(iPSearchInfo.Address, out var address) && this.connectionUseCase.SearchPrinterByIpAddress(address, out printer);
            if (!found || printer == null)
            {
                return ViewProcessResult.Failure;
            }

            // Reuses the already detected object for the same printer, so the list and the target
            // share one object.
            this.TargetPrinter = this.DetectedAllPrinters.FirstOrDefault(p => (p as IPrinter)?.IsSamePrinter(printer) == true) ?? MSetupPrinter.CreateOrUpdate(printer);
            return ViewProcessResult.Success;
        }

        public ViewProcessResult SearchTargetUsbPrinter()
        {
            // Prefers the target's USB detection. The core may replace the printer through ref.
            var printer = this.Target?.Detections.OfType<IUsbPrinter>().FirstOrDefault() ?? this.TargetPrinter as IPrinter;
            return printer != null && this.connectionUseCase.SearchTargetUsbPrinter(ref printer) ? this.UpdateTarget(printer) : ViewProcessResult.Failure;
        }

        public ViewProcessResult SearchTargetWifiLanPrinter()
        {
            var printer = this.TargetPrinter as IPrinter;
            if (printer == null)
            {
                return ViewProcessResult.Failure;
            }

            if (this.connectionUseCase.SearchTargetWifiLanPrinter(ref printer, null))
            {
                return this.UpdateTarget(printer);
            }

            // Reset because the failed Wi-Fi search may have replaced the printer through ref.
            printer = this.TargetPrinter as IPrinter;
            return this.connectionUseCase.SearchTargetWiredLanPrinter(ref printer, null) ? this.UpdateTarget(printer) : ViewProcessResult.Failure;
        }

        public ViewProcessResult SearchTargetWifiLanPrinterAfterCLS()
        {
            var printer = this.Target?.ClsPrinter as IPrinter;
            return printer != null && this.connectionUseCase.SearchTargetWifiLanPrinterAfterCLS(ref printer) ? this.UpdateTarget(printer) : ViewProcessResult.Failure;
        }

        public ViewProcessResult SearchTargetWiredLanPrinter()
        {
            var printer = this.TargetPrinter as IPrinter;
            return printer != null && this.connectionUseCase.SearchTargetWiredLanPrinter(ref printer, null) ? this.UpdateTarget(printer) : ViewProcessResult.Failure;
        }

        public ViewProcessResult SearchUsbPrinters() => this.ToSearchResult(this.connectionUseCase.SearchUsbPrinters());

        public ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken) =>
            this.ToSearchResult(this.connectionUseCase.SearchWifiLanPrinters(cancelToken));

        public ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken) =>
            this.ToSearchResult(this.connectionUseCase.SearchWiredLanPrinters(cancelToken));

        public ViewProcessResult SendApInfoToPrinter()
        {
            return ToResult(this.connectionUseCase.SendApInfoToPrinter(MSetupAccessPoint.ToCore(this.ApSelectedForCls)) == CLSProcessResult.Success);
        }

        /// <summary>
        /// Without a target nothing is recorded.
        /// </summary>
        public void SetClsSuccessOrFailureToTarget(bool isClsSuccess)
        {
            if (this.Target != null)
            {
                this.Target.IsClsSuccess = isClsSuccess;
            }
        }

        /// <summary>
        /// Records the target printer's model and the interfaces it was found on; Failure without a target.
        /// </summary>
        public ViewProcessResult SetIFSupportInfoOfTargetPrinter()
        {
            if (this.Target == null)
            {
                return ViewProcessResult.Failure;
            }

            this.TargetDeviceID.UpdateByValue(this.Target.DeviceID);
            this.SetWifiIFSupportInfoOfTargetPrinter();
            return ViewProcessResult.Success;
        }

        public void SetIgnorePrinters(IMSetupPrinter printer)
        {
            // A printer that IsSamePrinter matches is not added again.
            if (printer != null && !this.ignorePrinters.Any(p => p.IsSamePrinter(printer)))
            {
                this.ignorePrinters.Add(printer);
            }
        }

        public bool SetTargetPrinterAsUsb()
        {
            // With a target, only a USB detection of that same printer counts; without one, the
            // first USB printer found.
            var usbPrinter = this.DetectedAllPrinters.FirstOrDefault(p => p.IsUsbConnected && (this.TargetPrinter == null || p.IsSamePrinter(this.TargetPrinter)));
            if (usbPrinter == null)
            {
                return false;
            }

            this.TargetPrinter = usbPrinter;
            return true;
        }

        /// <summary>
        /// Records the interfaces the target printer was found on.
        /// </summary>
        public void SetWifiIFSupportInfoOfTargetPrinter()
        {
            var printer = this.TargetPrinter;
            if (printer == null)
            {
                return;
            }

            var interfaces = new[]
            {
                printer.IsWifiInfraConnected ? "WLAN" : null,
                printer.IsWiredLanConnected ? "LAN" : null,
                printer.IsDirectConnected ? "DIRECT" : null,
                printer.IsDetectedAsClsPrinter ? "CLS" : null,
                printer.IsUsbConnected ? "USB" : null,
            };
            // Order is fixed. For example, a printer on Wi-Fi and USB gives "WLAN/USB", and none
            // gives an empty string.
            this.SelectedIFStr.UpdateByValue(string.Join("/", interfaces.Where(i => i != null)));
        }

        public ViewProcessResult ChangePCSsidToSelectedTemporaryInCls() =>
            ToResult(this.connectionUseCase.ChangePCSsidToSelectedTemporaryInCls() == CLSChangePCSsidResult.Success);

        public ViewProcessResult ReConnectWithWifiProfileInCls() =>
            ToResult(this.connectionUseCase.ChangePCSsidToSelectedInCls() == CLSReconnectPCSsidResult.Success);

        public ViewProcessResult ReturnPCSsidToOriginalInCls() => ToResult(this.connectionUseCase.ReturnPCSsidToOriginalInCls());

        public ViewProcessResult SearchTargetCLSPrinterAndCheckInternet()
        {
            var printer = this.Target?.ClsPrinter as IPrinter;
            if (printer == null)
            {
                // No cableless printer is treated like NotFound, as Cancel rather than Failure.
                return ViewProcessResult.Cancel;
            }

            switch (this.connectionUseCase.CheckConnectCLSPrinterAndInternetEnable(ref printer))
            {
                case CLSAfterChangePCSsidResult.Success:
                    return this.UpdateTarget(printer);
                case CLSAfterChangePCSsidResult.NotFound:
                    return ViewProcessResult.Cancel;
                default:
                    return ViewProcessResult.Failure;
            }
        }

        public ViewProcessResult ConnectApForAutoPasswordCheck(IMSetupAccessPoint msetupAp, out string apPassword)
        {
            // Stays null when the access point has no core counterpart.
            apPassword = null;
            var accessPoint = MSetupAccessPoint.ToCore(msetupAp);
            return ToResult(accessPoint != null && this.connectionUseCase.ConnectApForAutoPasswordCheck(accessPoint, out apPassword));
        }

        public bool ConnectApToCLSPrinter() => this.connectionUseCase.ConnectApToCLSPrinter();

        public void OpenLocationService() => this.connectionUseCase.OpenLocationService();

        public bool IsDeniedLocationService() => this.connectionUseCase.IsDeniedLocationService();

        /// <summary>
        /// Without settings the user is not an admin.
        /// </summary>
        public bool IsAdminAccount() => AppModelSettings.Settings?.LoginUserAccount == AccountType.AdminUser;

        /// <summary>
        /// Saves the target printer as found on USB, for the driver install.
        /// </summary>
        public void SaveStorageUsbPrinterForStep3() => this.SaveTargetDetection(p => p is IUsbPrinter);

        /// <summary>
        /// Saves the target printer as found on the network by its address, for the driver install.
        /// </summary>
        public void SaveStorageIPSearchPrinterForStep3() => this.SaveTargetDetection(p => p is IInfraPrinter);

        /// <summary>
        /// Keeps the address the user entered, as an IPv4 or IPv6 address or else a host name.
        /// </summary>
        public void SetIPSearchInfo(string address)
        {
            var type = !IPAddress.TryParse(address, out var ipAddress) ? IPSearchType.Hostname
                : ipAddress.AddressFamily == AddressFamily.InterNetworkV6 ? IPSearchType.IPv6
                : IPSearchType.IPv4;
            this.IPSearchInfo = new MSetupIPSearchInfo(address, type);
        }

        /// <summary>
        /// Searches the printers in cableless setup mode and gives the target printer (or, without one, the
        /// first found) among them; unsupported models only when asked.
        /// </summary>
        private IMSetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken, bool withUnsupport)
        {
            // Null on cancel, on a failed search, and when no printer was found at all.
            if (this.SearchClsPrintersAndAps(cancelToken) != ViewProcessResult.Success)
            {
                return null;
            }

            return this.DetectedAllPrinters.FirstOrDefault(p => p.IsDetectedAsClsPrinter && (withUnsupport || !p.IsUnsupported)
                && (this.TargetPrinter == null || p.IsSamePrinter(this.TargetPrinter)));
        }

        private AppCLSInductionResult TakeInductionResult(CLSInductionResult result, INic nic, IAccessPoint accessPoint)
        {
            if (result == CLSInductionResult.Success)
            {
                this.ExecuteClsNic = nic;
                // Null when the PC was on no access point before cableless setup.
                this.ApConnectedBeforeCls = accessPoint != null ? new MSetupAccessPoint(accessPoint) : null;
                return AppCLSInductionResult.Success;
            }

            // Any other core result gives None.
            return result == CLSInductionResult.Cancel ? AppCLSInductionResult.Cancel
                : result == CLSInductionResult.Failure ? AppCLSInductionResult.Failure
                : AppCLSInductionResult.None;
        }

        private ViewProcessResult ToSearchResult(SearchResult result)
        {
            switch (result)
            {
                case SearchResult.Cancel:
                    return ViewProcessResult.Cancel;
                case SearchResult.Finished:
                    // A finished search with an empty list is a Failure. The list is cleared only
                    // on a core Reset, so earlier finds count too.
                    return this.DetectedAllPrinters.Count > 0 ? ViewProcessResult.Success : ViewProcessResult.Failure;
                default:
                    return ViewProcessResult.Failure;
            }
        }

        private ViewProcessResult UpdateTarget(IPrinter printer)
        {
            if (this.Target != null)
            {
                // The existing target is updated in place, so holders of the same object see the
                // new detection.
                this.Target.Update(printer);
            }
            else
            {
                this.TargetPrinter = MSetupPrinter.CreateOrUpdate(printer);
            }

            return ViewProcessResult.Success;
        }

        private void SaveTargetDetection(Func<IPrinter, bool> kind)
        {
            // The latest detection of that kind. Without one, storage keeps its previous printer.
            var printer = this.Target?.Detections.LastOrDefault(kind);
            if (printer != null)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
            }
        }

        /// <summary>
        /// The default handling of the core's printers: each is added once, as the setup's printer object.
        /// </summary>
        private void DetectedPrinters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A core Reset clears this list too, so the two lists stay in step.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.DetectedAllPrinters.Clear();
                return;
            }

            // Only added items and Reset are mirrored; removals from the core list are not.
            foreach (var printer in e.NewItems?.OfType<IPrinter>() ?? Enumerable.Empty<IPrinter>())
            {
                // A printer found again another way maps to the same object, so Contains keeps a
                // single entry per printer.
                var msetupPrinter = MSetupPrinter.CreateOrUpdate(printer);
                if (!this.DetectedAllPrinters.Contains(msetupPrinter))
                {
                    this.DetectedAllPrinters.Add(msetupPrinter);
                }
            }
        }
    }
}
