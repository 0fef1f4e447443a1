using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// Connection screens' use case: printer and access point search, cableless setup, the target printer.
    /// </summary>
    public interface IMSetupConnectionUseCase
    {
        IMSetupPrinter TargetPrinter { get; set; }

        IMSetupAccessPoint ApConnectedBeforeCls { get; set; }

        IMSetupAccessPoint ApSelectedForCls { get; set; }

        ObservableCollection<IMSetupPrinter> DetectedAllPrinters { get; set; }

        /// <summary>
        /// This is read-only here. SetIgnorePrinters is the member of this interface that adds to
        /// it.
        /// </summary>
        IReadOnlyList<IMSetupPrinter> IgnorePrinters { get; }

        List<IMSetupAccessPoint> ApsDetectedByPrinter { get; }

        /// <summary>
        /// SetIPSearchInfo fills this. SearchTargetPrinterByIpAddress takes such an object as its
        /// argument.
        /// </summary>
        IMSetupIPSearchInfo IPSearchInfo { get; }

        IUsageInfo SelectedIFStr { get; }

        IUsageInfo TargetDeviceID { get; }

        ConnectAllIF SelectedIF { get; set; }

        int CountConnectedWifiNic { get; }

        WifiNicState LatestWifiNicState { get; }

        WiredNicState LatestWiredNicState { get; }

        bool HasDetectedTargetApByPrinter { get; }

        bool IsMismatchFrequency { get; }

        bool IsInitSetupStateViaCLSConnection { get; }

        bool IsNeedRebootClsPrinter { get; }

        IUsageInfo ClsFailResult { get; }

        INic ExecuteClsNic { get; set; }

        /// <summary>
        /// The signature matches a collection-changed handler, so it can react to changes in
        /// DetectedAllPrinters.
        /// </summary>
        Action<object, NotifyCollectionChangedEventArgs> ActionDetectedAllPrinters { get; set; }

        void CheckNicState();

        bool CheckPasswordFormat(IMSetupAccessPoint msetupAp, string apPassword);

        ViewProcessResult CheckTargetNetworkPrinterConnection();

        bool ClsConnectionCheck();

        ViewProcessResult ConnectAndApSearchByPrinter();

        ViewProcessResult ConnectApForPasswordCheck(IMSetupAccessPoint msetupAp, string apPassword);

        IMSetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken);

        IMSetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken);

        ViewProcessResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// There are two induction checks, before and after the interface is chosen. Callers use
        /// the one that matches their place in the flow.
        /// </summary>
        AppCLSInductionResult IsInductionToCLSAfterSelectIF();

        AppCLSInductionResult IsInductionToCLSBeforeSelectIF();

        /// <summary>
        /// isNeedDeviceID defaults to true. Callers pass false only to open a page without the
        /// device ID.
        /// </summary>
        void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true);

        ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// Unlike the other searches, the cancellation source is optional and may be null.
        /// </summary>
        ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken = null);

        ViewProcessResult SearchSelectedSsid(IMSetupAccessPoint msetupAp);

        ViewProcessResult SearchTargetPrinterByIpAddress(IMSetupIPSearchInfo iPSearchInfo);

        ViewProcessResult SearchTargetUsbPrinter();

        ViewProcessResult SearchTargetWifiLanPrinter();

        ViewProcessResult SearchTargetWifiLanPrinterAfterCLS();

        ViewProcessResult SearchTargetWiredLanPrinter();

        ViewProcessResult SearchUsbPrinters();

        ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);

        ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);

        ViewProcessResult SendApInfoToPrinter();

        void SetClsSuccessOrFailureToTarget(bool isClsSuccess);

        ViewProcessResult SetIFSupportInfoOfTargetPrinter();

        void SetIgnorePrinters(IMSetupPrinter printer);

        bool SetTargetPrinterAsUsb();

        void SetWifiIFSupportInfoOfTargetPrinter();

        ViewProcessResult ChangePCSsidToSelectedTemporaryInCls();

        ViewProcessResult ReConnectWithWifiProfileInCls();

        ViewProcessResult ReturnPCSsidToOriginalInCls();

        ViewProcessResult SearchTargetCLSPrinterAndCheckInternet();

        /// <summary>
        /// Besides the result, the password that was used comes back through apPassword.
        /// </summary>
        ViewProcessResult ConnectApForAutoPasswordCheck(IMSetupAccessPoint msetupAp, out string apPassword);

        bool ConnectApToCLSPrinter();

        void OpenLocationService();

        bool IsDeniedLocationService();

        bool IsAdminAccount();

        /// <summary>
        /// Each of these two saves is for one kind of printer found: USB or by address.
        /// </summary>
        void SaveStorageUsbPrinterForStep3();

        void SaveStorageIPSearchPrinterForStep3();

        /// <summary>
        /// Keeps the address the user entered to search the printer by (<see cref="IPSearchInfo"/>).
        /// </summary>
        void SetIPSearchInfo(string address);
    }
}
