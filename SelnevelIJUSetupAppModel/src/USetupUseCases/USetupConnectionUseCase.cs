/*
 * Adapts the printer-connection workflow for USetup by sitting between two underlying use cases: a
 * core connection use case and a base MSetup connection use case, both passed through
 * LoggerFactory.CreateAutoLogger in the constructor. Most members forward to the MSetup use case
 * and return Failure, false or None when it is absent. State such as the target printer, the
 * detected printer list and the CLS access points is read and written through the base class's
 * SyncPropertyGet and SyncPropertySet. The CLS induction checks pick the MSetup path or the core
 * DHCP-checked path depending on how the setup helper app was run, and store the NIC and prior AP
 * on success. Newly detected printers come in through a collection-change action that filters,
 * deduplicates and wraps them, and a full search refreshes ten per-interface counts of supported
 * IJ and EP printers.
 */
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupObjects;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.AppModel.USetupObject;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;

namespace Selnevel.IJ.USetup.AppModel.USetupUseCases
{
    /// <summary>
    /// USetupコネクションのユースケース
    /// </summary>
    public sealed class USetupConnectionUseCase : USetupUseCaseBase, IUSetupConnectionUseCase, IMSetupConnectionUseCase
    {
        /// <summary>コネクションのユースケース</summary>
        private readonly IConnectionUseCase connectionUseCase;

        /// <summary>ベースのコネクションのユースケース</summary>
        private readonly IMSetupConnectionUseCase msConnectionUseCase;

        /// <summary>コンストラクタ</summary>
        /// <param name="useCase">コネクションのユースケース</param>
        /// <param name="baseMsUseCase">ベースのコネクションのユースケース</param>
        public USetupConnectionUseCase(object useCase, object baseMsUseCase)
            : base(useCase, baseMsUseCase)
        {
            // The base class keeps the raw use-case objects. Each one is cast to the interface
            // this class calls and handed to LoggerFactory.CreateAutoLogger, and every later call
            // goes through the returned object. A failed cast passes null in.
            this.connectionUseCase = LoggerFactory.CreateAutoLogger(this.UseCase as IConnectionUseCase);
            this.msConnectionUseCase = LoggerFactory.CreateAutoLogger(this.BaseMsUseCase as IMSetupConnectionUseCase);

            // Stores a delegate in the synchronized property store that routes any
            // collection-change notification given to it into
            // DetectedAllPrinters_CollectionChanged. The filtering and deduplication below depend
            // on notifications arriving through this action.
            this.ActionDetectedAllPrinters = (sender, e) =>
            {
                this.DetectedAllPrinters_CollectionChanged(sender, e);
            };
        }

        #region IConnectionUseCase
        /// <summary>
        /// 接続先プリンタ
        /// </summary>
        public IMSetupPrinter TargetPrinter
        {
            // The stored object is cast with as, so a missing value or a value of another type
            // reads back as null.
            get => SyncPropertyGet() as IMSetupPrinter;
            set
            {
                // The value is stored first, and then the printer-type usage info is updated to
                // match. It gets the USetup printer type when the value is an IUSetupPrinter, and
                // null otherwise, including when the value itself is null.
                SyncPropertySet(value);
                this.TargetPrinterType.UpdateByValue((value as IUSetupPrinter)?.PrinterType);
            }
        }

        /// <summary>
        /// Kept in step with TargetPrinter by its setter, so it should not be updated separately
        /// when the target changes.
        /// </summary>
        public IUsageInfo TargetPrinterType { get; } = new UsageInfo(nameof(TargetPrinterType));

        /// <summary>CLSプリンタ検出結果(アプリ遷移分析用)</summary>
        public IUsageInfo IsDetectCLSPrinter { get; } = new UsageInfo(nameof(IsDetectCLSPrinter));

        /// <summary>EPプリンタ検出結果(アプリ遷移分析用)</summary>
        public IUsageInfo IsDetectEPPrinter { get; } = new UsageInfo(nameof(IsDetectEPPrinter));

        /// <summary>
        /// Written by both CLS induction checks when they return Success. It holds the core AP
        /// wrapped in an MSetupAccessPoint, or null when the core reported none.
        /// </summary>
        public IMSetupAccessPoint ApConnectedBeforeCls
        {
            get => SyncPropertyGet() as IMSetupAccessPoint;
            set => SyncPropertySet(value);
        }

        /// <summary>CLS時のターゲットとして選択したAP</summary>
        public IMSetupAccessPoint ApSelectedForCls
        {
            get => SyncPropertyGet() as IMSetupAccessPoint;
            set => SyncPropertySet(value);
        }

        /// <summary>検出した全てのプリンタ</summary>
        public ObservableCollection<IMSetupPrinter> DetectedAllPrinters
        {
            // Must hold a non-null collection before the change handler or the counters run,
            // because both use it directly.
            get => SyncPropertyGet() as ObservableCollection<IMSetupPrinter>;
            set => SyncPropertySet(value);
        }

        /// <summary>除外したプリンタ</summary>
        public IReadOnlyList<IMSetupPrinter> IgnorePrinters => SyncPropertyGet() as IReadOnlyList<IMSetupPrinter>;

        /// <summary>検出したAPリスト</summary>
        public List<IMSetupAccessPoint> ApsDetectedByPrinter => SyncPropertyGet() as List<IMSetupAccessPoint>;

        /// <summary>IPSearch情報</summary>
        public IMSetupIPSearchInfo IPSearchInfo => SyncPropertyGet() as IMSetupIPSearchInfo;

        /// <summary>CLS時必要に応じて、ターゲットデバイスのIF情報をセットする</summary>
        public IUsageInfo SelectedIFStr => SyncPropertyGet() as IUsageInfo;

        /// <summary>Device番号(GrayScale対応の際に使用する)</summary>
        public IUsageInfo TargetDeviceID => SyncPropertyGet() as IUsageInfo;

        /// <summary>CLS時DSのUnsupportedプリンタも選択できるように通信方法を保存する</summary>
        public ConnectAllIF SelectedIF
        {
            // A missing entry, or one stored as another type, makes the nullable cast yield null,
            // and GetValueOrDefault then gives the enum's zero value. The int and bool getters
            // below follow the same rule and read 0 and false when nothing has been stored.
            get => (this.SyncPropertyGet() as ConnectAllIF?).GetValueOrDefault();
            set => SyncPropertySet(value);
        }

        /// <summary>Connected Wireless LAN Nicカウント</summary>
        public int CountConnectedWifiNic => (this.SyncPropertyGet() as int?).GetValueOrDefault();

        /// <summary>最新のWireless LANの状態</summary>
        public WifiNicState LatestWifiNicState => (this.SyncPropertyGet() as WifiNicState?).GetValueOrDefault();

        /// <summary>最新のWired LANの状態</summary>
        public WiredNicState LatestWiredNicState => (this.SyncPropertyGet() as WiredNicState?).GetValueOrDefault();

        /// <summary>接続先プリンタの探索結果(アクセスポイント)</summary>
        public bool HasDetectedTargetApByPrinter => (this.SyncPropertyGet() as bool?).GetValueOrDefault();

        /// <summary>LAN周波数と最新周波数のミスマッチの結果</summary>
        public bool IsMismatchFrequency => (this.SyncPropertyGet() as bool?).GetValueOrDefault();

        /// <summary>Install-After→Init-Setupに自動CLSで繋いだ場合</summary>
        public bool IsInitSetupStateViaCLSConnection => (this.SyncPropertyGet() as bool?).GetValueOrDefault();

        /// <summary>
        /// CLS先のプリンタ再起動判断をユーザーに委ねるフラグ
        /// </summary>
        public bool IsNeedRebootClsPrinter => (this.SyncPropertyGet() as bool?).GetValueOrDefault();

        /// <summary>CLS失敗時の状態をMS核へ通知するため使用</summary>
        public IUsageInfo ClsFailResult => SyncPropertyGet() as IUsageInfo;

        /// <summary>CLSで検出したプリンタ数</summary>
        public IUsageInfo SearchCountClsIJ { get; } = new UsageInfo(arg =>
        {
            // Counts detected printers that were found through CLS, are not unsupported, and have
            // the IJ printer type. Every item must be an IUSetupPrinter for the Cast to succeed.
            // If arg is not an IUSetupConnectionUseCase, the whole chain is null and the count is
            // 0. Example: with three printers, two CLS-detected IJ and one CLS-detected but
            // unsupported EP, this count is 2 and SearchCountClsEP is 0.
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.IJ)
                .Count() ?? 0;
        }, nameof(SearchCountClsIJ));

        /// <summary>WLAN Infraで検出したプリンタ数</summary>
        public IUsageInfo SearchWifiInfraIJ { get; } = new UsageInfo(arg =>
        {
            // Same filter shape as the CLS count, keyed on the Wi-Fi infrastructure flag instead.
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsWifiInfraConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.IJ)
                .Count() ?? 0;
        }, nameof(SearchWifiInfraIJ));

        /// <summary>USBで検出したプリンタ数</summary>
        public IUsageInfo SearchUSBIJ { get; } = new UsageInfo(arg =>
        {
            // Same filter shape, keyed on the USB flag.
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsUsbConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.IJ)
                .Count() ?? 0;
        }, nameof(SearchUSBIJ));

        /// <summary>Directで検出したプリンタ数</summary>
        public IUsageInfo SearchDirectIJ { get; } = new UsageInfo(arg =>
        {
            // Same filter shape, keyed on the direct-connection flag.
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsDirectConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.IJ)
                .Count() ?? 0;
        }, nameof(SearchDirectIJ));

        /// <summary>有線LANで検出したプリンタ数</summary>
        public IUsageInfo SearchWiredInfraIJ { get; } = new UsageInfo(arg =>
        {
            // Same filter shape, keyed on the wired LAN flag.
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsWiredLanConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.IJ)
                .Count() ?? 0;
        }, nameof(SearchWiredInfraIJ));

        /// <summary>CLSで検出したプリンタ数</summary>
        public IUsageInfo SearchCountClsEP { get; } = new UsageInfo(arg =>
        {
            // The EP counters mirror the five IJ counters flag for flag and differ only in
            // requiring PrinterType.EP. A printer is counted in every counter whose connection
            // flag it has set.
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.EP)
                .Count() ?? 0;
        }, nameof(SearchCountClsEP));

        /// <summary>WLAN Infraで検出したプリンタ数</summary>
        public IUsageInfo SearchWifiInfraEP { get; } = new UsageInfo(arg =>
        {
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsWifiInfraConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.EP)
                .Count() ?? 0;
        }, nameof(SearchWifiInfraEP));

        /// <summary>USBで検出したプリンタ数</summary>
        public IUsageInfo SearchUSBEP { get; } = new UsageInfo(arg =>
        {
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsUsbConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.EP)
                .Count() ?? 0;
        }, nameof(SearchUSBEP));

        /// <summary>Directで検出したプリンタ数</summary>
        public IUsageInfo SearchDirectEP { get; } = new UsageInfo(arg =>
        {
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsDirectConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.EP)
                .Count() ?? 0;
        }, nameof(SearchDirectEP));

        /// <summary>有線LANで検出したプリンタ数</summary>
        public IUsageInfo SearchWiredInfraEP { get; } = new UsageInfo(arg =>
        {
            return (arg as IUSetupConnectionUseCase)?.DetectedAllPrinters
                .Where(mp => mp.IsWiredLanConnected && !mp.IsUnsupported)
                .Cast<IUSetupPrinter>()
                .Where(p => p.PrinterType == PrinterType.EP)
                .Count() ?? 0;
        }, nameof(SearchWiredInfraEP));

        /// <summary>検出済みプリンタの重複登録防止用リスト</summary>
        private readonly HashSet<IMSetupPrinter> hs_PrinterList = new HashSet<IMSetupPrinter>();

        /// <summary>CLS核へ渡すNIC(DS対策)</summary>
        public INic ExecuteClsNic
        {
            // Written by both CLS induction checks when they return Success, with the NIC the core
            // check selected.
            get => SyncPropertyGet() as INic;
            set => SyncPropertySet(value);
        }

        /// <summary>検出したプリンタリストが追加されたアクション</summary>
        public Action<object, NotifyCollectionChangedEventArgs> ActionDetectedAllPrinters
        {
            // The constructor sets this to the forwarder for
            // DetectedAllPrinters_CollectionChanged. Replacing it detaches that handling.
            get => SyncPropertyGet() as Action<object, NotifyCollectionChangedEventArgs>;
            set => SyncPropertySet(value);
        }

        /// <summary>NW状態確認(Connectionの画面遷移時に実施)</summary>
        public void CheckNicState()
        {
            // If the MSetup use case is absent, this does nothing.
            this.msConnectionUseCase?.CheckNicState();
        }

        /// <summary>
        /// パスワードの形成チェック
        /// </summary>
        /// <param name="msetupAp">MS核のAPオブジェクト</param>
        /// <param name="apPassword">選択したAPのパスワード</param>
        /// <returns>パスワードの形式が正しい場合、true</returns>
        public bool CheckPasswordFormat(IMSetupAccessPoint msetupAp, string apPassword)
        {
            // If the MSetup use case is absent, the format is treated as invalid.
            return this.msConnectionUseCase?.CheckPasswordFormat(msetupAp, apPassword) ?? false;
        }

        /// <summary>プリンタとの通信確認</summary>
        /// <returns>Success or Failure or Cancel</returns>
        public ViewProcessResult CheckTargetNetworkPrinterConnection()
        {
            // The remaining forwarding methods share one rule: they return the MSetup use case's
            // result unchanged, and fall back to Failure, false or None only when that use case is
            // null.
            return this.msConnectionUseCase?.CheckTargetNetworkPrinterConnection() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// CLS核をリリースしているか
        /// </summary>
        /// <returns>リリースしていればtrue</returns>
        public bool ClsConnectionCheck()
        {
            return this.msConnectionUseCase?.ClsConnectionCheck() ?? false;
        }

        /// <summary>
        /// AP接続した上でSSIDサーチ
        /// </summary>
        /// <returns>Success or Failure</returns>
        public ViewProcessResult ConnectAndApSearchByPrinter()
        {
            return this.msConnectionUseCase?.ConnectAndApSearchByPrinter() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// パスワードチェックのためのAP接続
        /// </summary>
        /// <param name="msetupAp">選択したSSIDのAuthenticationタイプ情報</param>
        /// <param name="apPassword">選択したSSIDのパスワード</param>
        /// <returns>成功時はSuccess、失敗時はFailure</returns>
        public ViewProcessResult ConnectApForPasswordCheck(
            IMSetupAccessPoint msetupAp,
            string apPassword)
        {
            return this.msConnectionUseCase?.ConnectApForPasswordCheck(msetupAp, apPassword) ?? ViewProcessResult.Failure;
        }

        /// <summary>DSプリンタを接続先指定して検出し、国情報送信コマンドを実施する</summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>検出したプリンタ</returns>
        public IMSetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken)
        {
            // The as cast gives null both when the MSetup use case is absent and when its result
            // is not an IMSetupPrinter.
            return this.msConnectionUseCase?.DetectSpecificClsPrinter(cancelToken) as IMSetupPrinter;
        }

        /// <summary>DSプリンタを接続先指定して検出し、国情報送信コマンドを実施する</summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>検出したプリンタ</returns>
        public IMSetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken)
        {
            return this.msConnectionUseCase.DetectSpecificClsPrinterWithUnsupport(cancelToken) as IMSetupPrinter;
        }

        /// <summary>CLSし、その後元のAPへ再接続するメソッド</summary>
        /// <returns>正常終了したらSuccess、失敗したらFailure</returns>        
        public ViewProcessResult DisconnectClsAndReconnectAp()
        {
            return this.msConnectionUseCase?.DisconnectClsAndReconnectAp() ?? ViewProcessResult.Failure;
        }

        /// <summary>EPIJ選択後にCLSに遷移するか</summary>
        /// <returns>CLS誘導結果</returns>
        public AppCLSInductionResult IsInductionToCLSAfterSelectIF()
        {
            // Looks in shared storage for the first execution record whose AppID is the setup
            // helper's. When that record is an INSPHExecuteInfo with IsRunAs true, the decision is
            // delegated entirely to the MSetup use case. In that case nothing here writes
            // ExecuteClsNic or ApConnectedBeforeCls.
            if (StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly().FirstOrDefault(i => i.AppID == CoreConstants.SetupHelperAppID) is INSPHExecuteInfo spInfo && spInfo.IsRunAs == true)
            {
                return this.msConnectionUseCase?.IsInductionToCLSAfterSelectIF() ?? AppCLSInductionResult.None;
            }

            // The manual CLS check with DHCP verification reports the NIC to use and the AP the PC
            // was on before CLS through out parameters.
            var inductionResult = this.connectionUseCase.CheckExecutableManualCLSWithDhcpCheck(out var targetNIC, out var clsBeforeAp);
            if (inductionResult == CLSInductionResult.Success)
            {
                // Only a Success result updates the stored NIC and prior AP. On Failure or Cancel,
                // values left by an earlier check stay in place.
                this.ExecuteClsNic = targetNIC;
                this.ApConnectedBeforeCls = clsBeforeAp != null ? new MSetupAccessPoint(clsBeforeAp) : null;
            }

            // Maps the core result to the app-level enum. Any value other than Success, Failure or
            // Cancel becomes None.
            return ConvertToMsCLSInductionResult(inductionResult);
        }

        /// <summary>EPIJ選択前(接続先選択後)にCLSに遷移するか</summary>
        /// <returns>CLS誘導結果</returns>
        public AppCLSInductionResult IsInductionToCLSBeforeSelectIF()
        {
            // Same run-as routing as the after-selection check, but the MSetup call used is the
            // before-selection variant.
            if (StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly().FirstOrDefault(i => i.AppID == CoreConstants.SetupHelperAppID) is INSPHExecuteInfo spInfo && spInfo.IsRunAs == true)
            {
                return this.msConnectionUseCase?.IsInductionToCLSBeforeSelectIF() ?? AppCLSInductionResult.None;
            }

            // Uses the automatic CLS check rather than the manual one. Everything else in this
            // method matches IsInductionToCLSAfterSelectIF.
            var inductionResult = this.connectionUseCase.CheckExecutableAutoCLSWithDhcpCheck(out var targetNIC, out var clsBeforeAp);
            if (inductionResult == CLSInductionResult.Success)
            {
                // As in the manual variant, a Success here overwrites the NIC and prior AP that
                // any earlier check stored.
                this.ExecuteClsNic = targetNIC;
                this.ApConnectedBeforeCls = clsBeforeAp != null ? new MSetupAccessPoint(clsBeforeAp) : null;
            }

            return ConvertToMsCLSInductionResult(inductionResult);
        }

        /// <summary>
        /// WEBマニュアル表示
        /// </summary>
        /// <param name="webManualType">WEBマニュアルのタイプ</param>
        /// <param name="isNeedDeviceID">DeviceID識別の有無</param>
        public void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true)
        {
            this.msConnectionUseCase.OpenWebViaBrowser(webManualType, isNeedDeviceID);
        }

        /// <summary>検出可能な全プリンタとAP検出する</summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>成功=success,見つからない=failure,キャンセル=cancel</returns>
        public ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // Runs the full search first, so that DetectedAllPrinters holds this search's printers
            // before the counters read it.
            var result = this.msConnectionUseCase?.SearchAllPrintersAndAps(cancelToken) ?? ViewProcessResult.Failure;

            // All ten counters are recomputed whatever the search result was, including Failure
            // and Cancel. They therefore reflect whatever the list holds at this point. The search
            // result itself is returned unchanged.
            this.SearchCountClsIJ.UpdateByFunc(this);
            this.SearchWifiInfraIJ.UpdateByFunc(this);
            this.SearchUSBIJ.UpdateByFunc(this);
            this.SearchDirectIJ.UpdateByFunc(this);
            this.SearchWiredInfraIJ.UpdateByFunc(this);
            this.SearchCountClsEP.UpdateByFunc(this);
            this.SearchWifiInfraEP.UpdateByFunc(this);
            this.SearchUSBEP.UpdateByFunc(this);
            this.SearchDirectEP.UpdateByFunc(this);
            this.SearchWiredInfraEP.UpdateByFunc(this);

            return result;
        }

        /// <summary>検出する</summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>成功=success,見つからない=failure,キャンセル=cancel</returns>
        public ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            return this.msConnectionUseCase?.SearchClsPrintersAndAps(cancelToken) ?? ViewProcessResult.Failure;
        }

        /// <summary>プリンタが利用できるSSIDを検出する</summary>
        /// <param name="msetupAp">APのオブジェクト</param>
        /// <returns>成功=success,失敗=Failure</returns>
        public ViewProcessResult SearchSelectedSsid(IMSetupAccessPoint msetupAp)
        {
            return this.msConnectionUseCase?.SearchSelectedSsid(msetupAp) ?? ViewProcessResult.Failure;
        }

        /// <summary>IPアドレスから対象プリンタを検出する</summary>
        /// <param name="iPSearchInfo">IPSearch情報</param>
        /// <returns>成功=success,失敗=Failure</returns>
        public ViewProcessResult SearchTargetPrinterByIpAddress(IMSetupIPSearchInfo iPSearchInfo)
        {
            return this.msConnectionUseCase?.SearchTargetPrinterByIpAddress(iPSearchInfo) ?? ViewProcessResult.Failure;
        }

        /// <summary>USBを介してプリンタとの通信確認</summary>
        /// <returns>Success or Cancel or Failure</returns>
        public ViewProcessResult SearchTargetUsbPrinter()
        {
            return this.msConnectionUseCase?.SearchTargetUsbPrinter() ?? ViewProcessResult.Failure;
        }

        /// <summary>WiFiまたは有線LANを介してプリンタとの通信確認</summary>
        /// <returns>Success or Cancel or Failure</returns>
        public ViewProcessResult SearchTargetWifiLanPrinter()
        {
            return this.msConnectionUseCase?.SearchTargetWifiLanPrinter() ?? ViewProcessResult.Failure;
        }

        /// <summary>CLS後にWiFiを介してプリンタとの通信確認</summary>
        /// <returns>Success or Cancel or Failure</returns>
        public ViewProcessResult SearchTargetWifiLanPrinterAfterCLS()
        {
            return this.msConnectionUseCase?.SearchTargetWifiLanPrinterAfterCLS() ?? ViewProcessResult.Failure;
        }

        /// <summary>有線LANを介してプリンタとの通信確認</summary>
        /// <returns>Success or Cancel or Failure</returns>
        public ViewProcessResult SearchTargetWiredLanPrinter()
        {
            return this.msConnectionUseCase?.SearchTargetWiredLanPrinter() ?? ViewProcessResult.Failure;
        }

        /// <summary>USB接続できるプリンタ検出する</summary>
        /// <returns>成功=success,見つからない=failure</returns>
        public ViewProcessResult SearchUsbPrinters()
        {
            return this.msConnectionUseCase?.SearchUsbPrinters() ?? ViewProcessResult.Failure;
        }

        /// <summary>WiFi接続できるプリンタ検出する</summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>成功=success,見つからない=failure,キャンセル=cancel</returns>
        public ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            return this.msConnectionUseCase?.SearchWifiLanPrinters(cancelToken) ?? ViewProcessResult.Failure;
        }

        /// <summary>有線LAN接続できるプリンタ検出する</summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>成功=success,見つからない=failure,キャンセル=cancel</returns>
        public ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            return this.msConnectionUseCase?.SearchWiredLanPrinters(cancelToken) ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// 設定したAP情報をプリンタへ送付して、プリンタ本体を再接続させる
        /// </summary>
        /// <returns>成功時はSuccess、失敗時はFailure</returns>
        public ViewProcessResult SendApInfoToPrinter()
        {
            return this.msConnectionUseCase?.SendApInfoToPrinter() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// 対象プリンタへCLSの成否を登録
        /// </summary>
        /// <param name="isClsSuccess">CLSに成功したらtrue、失敗したらfalse</param>
        public void SetClsSuccessOrFailureToTarget(bool isClsSuccess)
        {
            this.msConnectionUseCase?.SetClsSuccessOrFailureToTarget(isClsSuccess);
        }

        /// <summary>
        /// 対象プリンタのIF対応有無(機種依存対応者のみ)
        /// </summary>
        /// <returns>成功=True失敗=False</returns>
        public ViewProcessResult SetIFSupportInfoOfTargetPrinter()
        {
            return this.msConnectionUseCase?.SetIFSupportInfoOfTargetPrinter() ?? ViewProcessResult.Failure;
        }

        /// <summary>除外すべきプリンタをセットする</summary>
        /// <param name="printer">除外したいプリンタ</param>
        public void SetIgnorePrinters(IMSetupPrinter printer)
        {
            this.msConnectionUseCase?.SetIgnorePrinters(printer);
        }

        /// <summary>
        /// USBが対象プリンタできるかを、検索したPrinterListでしらべる。
        /// 実際に接続できるかは、USB接続手順を起動できるかで確認すること。
        /// </summary>
        public bool SetTargetPrinterAsUsb()
        {
            return this.msConnectionUseCase?.SetTargetPrinterAsUsb() ?? false;
        }

        /// <summary>
        /// 対象プリンタが対応しているWifi接続方法を調べてセット
        /// </summary>
        public void SetWifiIFSupportInfoOfTargetPrinter()
        {
            this.msConnectionUseCase?.SetWifiIFSupportInfoOfTargetPrinter();
        }

        /// <summary>
        /// CLS中にPCのSSIDを一時的に切り替え
        /// <para>CLS中にPCのSSIDを一時的に機能するように切り替え
        /// </para>
        /// </summary>
        /// <returns>成功・失敗結果返却</returns>
        public ViewProcessResult ChangePCSsidToSelectedTemporaryInCls()
        {
            return this.msConnectionUseCase?.ChangePCSsidToSelectedTemporaryInCls() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// WIFIのプロファイルを使用して再接続をトライ
        /// <para>再度現在のプロファイル情報で再接続を試みる
        /// </para>
        /// </summary>
        /// <returns>成功・失敗結果返却</returns>
        public ViewProcessResult ReConnectWithWifiProfileInCls()
        {
            return this.msConnectionUseCase?.ReConnectWithWifiProfileInCls() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// CLS中に一時的に切り替えたPCのSSIDを切り替える前のSSIDへ戻す
        /// <para>CLS中に一時的に切り替えたPCのSSIDを切り替える前のSSIDへ戻す
        /// </para>
        /// </summary>
        /// <returns>成功・失敗結果返却</returns>
        public ViewProcessResult ReturnPCSsidToOriginalInCls()
        {
            return this.msConnectionUseCase?.ReturnPCSsidToOriginalInCls() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// 導入後に実施済みCLSプリンタを検出＆PCのインターネットチェックを実施するメソッド
        /// </summary>
        /// <returns>結果Success・Failure、対象CLSプリンタのIP未取得Cancel</returns>
        public ViewProcessResult SearchTargetCLSPrinterAndCheckInternet()
        {
            return this.msConnectionUseCase?.SearchTargetCLSPrinterAndCheckInternet() ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// APパスワードを推測して、パスワードチェックのためのAP接続
        /// </summary>
        /// <param name="msetupAp">MS核のAPオブジェクト</param>
        /// <param name="apPassword">推測したパスワード</param>
        /// <returns>成功時はSuccess、失敗時はFailure</returns>
        public ViewProcessResult ConnectApForAutoPasswordCheck(IMSetupAccessPoint msetupAp, out string apPassword)
        {
            // The out parameter has to be definitely assigned because the null-conditional call
            // below may not run. When it does run, it overwrites this default.
            apPassword = default;

            return this.msConnectionUseCase?.ConnectApForAutoPasswordCheck(msetupAp, out apPassword) ?? ViewProcessResult.Failure;
        }

        /// <summary>
        /// 対象プリンタが接続しているAPへ接続する(CLS核と統一された)
        /// </summary>
        /// <returns>結果はtrue or false</returns>
        public bool ConnectApToCLSPrinter()
        {
            return this.msConnectionUseCase?.ConnectApToCLSPrinter() ?? false;
        }

        /// <summary>
        /// 位置情報サービスの設定を開く
        /// </summary>
        public void OpenLocationService()
        {
            this.msConnectionUseCase?.OpenLocationService();
        }

        /// <summary>
        /// 位置情報サービスが拒否されているか
        /// </summary>
        public bool IsDeniedLocationService()
        {
            return this.msConnectionUseCase?.IsDeniedLocationService() ?? false;
        }

        /// <summary>
        /// 管理者権限アカウントの確認
        /// </summary>
        public bool IsAdminAccount()
        {
            return this.msConnectionUseCase?.IsAdminAccount() ?? false;
        }

        /// <summary>
        /// USetupユルルにて使用するCLSプリンタ検出メソッド
        /// </summary>
        public bool IsDetectedOnUluruClsPrinterDetect()
        {
            // Takes a snapshot with ToList and finds the first printer that matches both
            // configured CLS values. The device ID is compared with all spaces removed on both
            // sides, so "AB 12" matches "AB12". The serial tail must match exactly. A null
            // DeviceID, or a ClsPrinter that is not an IClsPrinter, counts as no match.
            var detectTargetCLSPrinter = this.msConnectionUseCase.DetectedAllPrinters.ToList()
                .Find(mp =>
                        (mp.DeviceID?.Replace(" ", string.Empty).Equals(USetupViewModelSettings.CLSDeviceID.Replace(" ", string.Empty)) ?? false) &&
                        ((mp.ClsPrinter as IClsPrinter)?.Last5ofSerial.Equals(USetupViewModelSettings.CLSLast5OfSerial) ?? false));

            // Reads the MSetup use case's detected list, not this object's own
            // DetectedAllPrinters.
            var result = detectTargetCLSPrinter is not null;

            // プリンタが検出できた場合、接続先をCLS対象プリンタとして更新
            if (result)
            {
                // Goes through the TargetPrinter setter, so TargetPrinterType is refreshed along
                // with the target.
                this.TargetPrinter = detectTargetCLSPrinter;
            }

            // アプリ遷移分析ツール用のイベントアクション
            this.SetAppAnalyzeEvent(result);

            // The analytics event is sent before returning, whether or not a printer matched.
            return result;
        }
        #endregion

        /// <summary>
        /// ヘルプ画面を、ブラウザを利用して開く
        /// </summary>
        /// <param name="webManualType">WEBマニュアルタイプ</param>
        public void OpenWebViaBrowser(USetupWebManualType webManualType)
        {
            // This overload takes the USetup manual type. It builds the URL locally and opens it
            // through the core use case instead of forwarding to the MSetup use case.
            var url = USetupWebManualProcessor.CreateWebManualUrl(webManualType);

            this.connectionUseCase.OpenWebManual(url);
        }

        /// <summary>IPSearch情報をプリンタマスター設定側へ反映する</summary>
        public void SaveIPSearchResultForEPMasterSetup()
        {
            // Clears the shared store before adding, so that afterwards it holds just this
            // object's current IPSearchInfo, which may be null, and nothing from earlier searches.
            StorageFactory.GetSharedInstance<IMSetupIPSearchInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IMSetupIPSearchInfo>().Add(this.IPSearchInfo);
        }

        /// <summary>Stepinフラグ用にUSBプリンタのみを保存する</summary>
        public void SaveStorageUsbPrinterForStep3()
        {
            this.msConnectionUseCase?.SaveStorageUsbPrinterForStep3();
        }

        /// <summary>Stepinフラグ用にIPSearchしたプリンタのみを保存する</summary>
        public void SaveStorageIPSearchPrinterForStep3()
        {
            this.msConnectionUseCase?.SaveStorageIPSearchPrinterForStep3();
        }

        /// <summary>Keeps the address the user entered to search the printer by</summary>
        /// <param name="address">the IP address or host name entered</param>
        public void SetIPSearchInfo(string address)
        {
            this.msConnectionUseCase?.SetIPSearchInfo(address);
        }

        /// <summary>USetup解析ツール用のDetect Activityのイベント</summary>
        /// <param name="isDetect">Detect時にtrue、Not Detect時にfalse</param>
        private void SetAppAnalyzeEvent(bool isDetect)
        {
            // アプリ遷移分析で上がってくるactivity名のために直接パラメータをセットする
            if (isDetect)
            {
                // The literal strings are the activity values the analytics parameter carries. The
                // value is updated before the event is collected and sent below.
                this.IsDetectCLSPrinter.UpdateByValue("detect");
            }
            else
            {
                this.IsDetectCLSPrinter.UpdateByValue(
                    "not_detect");
            }

            // アプリ遷移分析ツール用パラメータ送信
            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_detect_target_cls_printer_result);
        }

        /// <summary>機種依存なCLSInductionResultをCore非依存のAppCLSInductionResultへ変換</summary>
        /// <param name="inductionResult">変換したいCLSInductionResult</param>
        /// <returns>Core非依存のAppCLSInductionResult</returns>
        private static AppCLSInductionResult ConvertToMsCLSInductionResult(CLSInductionResult inductionResult)
        {
            // Only three results map one to one. Every other core value, present or future, yields
            // None.
            switch (inductionResult)
            {
                case CLSInductionResult.Success:
                    return AppCLSInductionResult.Success;

                case CLSInductionResult.Failure:
                    return AppCLSInductionResult.Failure;

                case CLSInductionResult.Cancel:
                    return AppCLSInductionResult.Cancel;

                default:
                    return AppCLSInductionResult.None;
            }
        }

        /// <summary>検出情報が設定されるタイミングで呼ばれる</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ハンドラ</param>
        private void DetectedAllPrinters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Reset notifications are handled. Remove, Replace and Move are ignored,
            // so the dedup set and the list are not trimmed for them.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Processes the new items in order. Each return below ends handling of the whole
                // notification, so any items after a rejected one in the same batch are not added.
                foreach (var newPrt in e.NewItems)
                {
                    // Items that are not IPrinter are skipped and the loop moves on to the next
                    // item.
                    var printer = newPrt as IPrinter;
                    if (printer is not null)
                    {
                        // 接続先プリンタが除外リストに入っていたときはUSetupを起動しない
                        var ignore = this.IsIgnorePrinter(printer);
                        if (ignore)
                        {
                            return;
                        }

                        // Wraps the core printer as a USetup printer. Type filtering and dedup
                        // then work on this wrapper.
                        var up = USetupPrinter.UsCreateOrUpdate(printer);

                        // プリンタ種類がなければ、リストに登録しない
                        if (up.PrinterType == PrinterType.Empty)
                        {
                            return;
                        }

                        // USetup起動後に同じプリンタのみを対象とする(後から検出したプリンタは除外する)
                        if (this.TargetPrinter is not null)
                        {
                            // Once a target printer is set, only detections of that same printer
                            // get through. Any other printer detected later ends handling here.
                            if (!this.TargetPrinter.IsSamePrinter(up))
                            {
                                return;
                            }
                        }

                        // HashSet.Add returns false for an entry already present by the set's
                        // equality, so the same printer is never added to DetectedAllPrinters
                        // twice.
                        if (this.hs_PrinterList.Add(up))
                        {
                            this.DetectedAllPrinters.Add(up);
                        }
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset clears the dedup set, the list and MSetupPrinter's internal printers
                // together, so that later Add notifications start from empty.
                this.hs_PrinterList.Clear();
                this.DetectedAllPrinters.Clear();

                // StaticListはGCのタイミング的にStaticでクリアしないとすべてが消えない
                MSetupPrinter.ClearInnerPrinters();
            }
        }

        /// <summary>除外したいプリンタかを確認</summary>
        /// <param name="printer">確認したいプリンタオブジェクト</param>
        /// <returns>除外プリンタだったらtrue、対象となる接続プリンタならfalse</returns>
        private bool IsIgnorePrinter(IPrinter printer)
        {
            // An empty ignore list short-circuits to false without scanning.
            if (this.IgnorePrinters.Count == 0)
            {
                return false;
            }

            // A linear scan over the ignore list, returning true at the first printer that
            // IsSamePrinter reports equal. Each entry is cast to IPrinter for the comparison.
            foreach (var mPrt in this.IgnorePrinters)
            {
                if (((IPrinter)mPrt).IsSamePrinter(printer))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
