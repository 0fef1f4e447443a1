using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Use case for printer and access point discovery over USB, wired and wireless LAN, and for
    /// the CLS flow that hands wireless settings to a printer.
    /// </summary>
    public interface IConnectionUseCase
    {
        /// <summary>
        /// 探索されて取得した全Printer情報
        /// </summary>
        ObservableCollection<IPrinter> DetectedAllPrinters { get; }
        /// <summary>
        /// 探索されて取得した全AP情報
        /// </summary>
        List<IAccessPoint> DetectedAllAps { get; }
        /// <summary>
        /// Printerが持つ認識可能なサポートAPリスト
        /// </summary>
        List<IAccessPoint> ApsDetectedByPrinter { get; }
        /// <summary>
        /// Nic情報
        /// </summary>
        List<INic> AllNics { get; }
        /// <summary>
        /// MisMatchFrequencyフラグ
        /// </summary>
        bool IsMismatchFrequency { get; }
        /// <summary>
        /// Printerが対象APを検出したかどうか
        /// </summary>
        bool HasDetectedTargetApByPrinter { get; }
        /// <summary>
        /// CLS接続でフォールバック時の初期設定画面表示判定
        /// </summary>
        bool? IsInitSetupStateViaCLSConnection { get; }
        /// <summary>
        /// 内部処理中断した時の原因
        /// </summary>
        string InCompleteSearchProcessName { get; }
        /// <summary>
        /// PrinterのReboot判定
        /// </summary>
        bool? IsNeedRebootClsPrinter { get; }
        /// <summary>
        /// HB点灯中の所定ボタン押した回数、ステータス取得
        /// </summary>
        IUsageInfo IsGetSuccessfulPW { get; }
        /// <summary>
        /// ネット回線有無判定
        /// </summary>
        void CheckNicState();
        /// <summary>
        /// パラメータ無し追加探索
        /// </summary>
        /// <param name="cancelToken"></param>
        SearchResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);
        /// <summary>
        /// USB探索
        /// </summary>
        SearchResult SearchUsbPrinters();
        /// <summary>
        /// 無線Lan探索
        /// </summary>
        /// <param name="cancelToken"></param>
        SearchResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);
        /// <summary>
        /// 有線Lan探索
        /// </summary>
        /// <param name="cancelToken"></param>
        SearchResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);
        /// <summary>
        /// CLS再探索
        /// </summary>
        /// <param name="cancelToken"></param>
        SearchResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken);
        /// <summary>
        /// 無線Lanに絞って指定したプリンターの情報取得
        /// </summary>
        /// <param name="printer">検出されたプリンターの情報</param>
        /// <returns></returns>
        bool SearchTargetWifiLanPrinter(ref IPrinter printer, System.Predicate<IInfraPrinter> filter = null);
        /// <summary>
        /// 有線Lanに絞って指定したプリンターの情報取得
        /// </summary>
        /// <param name="printer">検出されたプリンターの情報</param>
        /// <returns></returns>
        bool SearchTargetWiredLanPrinter(ref IPrinter printer, System.Predicate<IInfraPrinter> filter = null);
        /// <summary>
        /// CLS実施後、無線Lanに絞って指定したプリンターの情報取得
        /// </summary>
        /// <param name="printer">検出されたプリンターの情報</param>
        /// <returns></returns>
        bool SearchTargetWifiLanPrinterAfterCLS(ref IPrinter printer);
        /// <summary>
        /// CLSとのConnection再接続と、Probe/Response検出を行う。
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        CLSAfterChangePCSsidResult CheckConnectCLSPrinterAndInternetEnable(ref IPrinter printer);
        /// <summary>
        /// USBに絞って指定したプリンターの情報取得
        /// </summary>
        /// <param name="printer">検出されたプリンターの情報</param>
        /// <returns></returns>
        bool SearchTargetUsbPrinter(ref IPrinter printer);
        /// <summary>
        /// 指定したipAddressを持っているプリンターの情報取得
        /// </summary>
        /// <param name="ipAddress">検出されたプリンターのIPアドレス</param>
        /// <param name="printer">検出されたプリンターの情報</param>
        /// <returns></returns>
        bool SearchPrinterByIpAddress(IPAddress ipAddress, out IPrinter printer);
        /// <summary>
        /// 指定したHostNameを持っているプリンターの情報取得
        /// </summary>
        /// <param name="hostName">検出されたプリンターのホスト名</param>
        /// <param name="printer">検出されたプリンターの情報</param>
        /// <returns></returns>
        bool SearchPrinterByHostName(string hostName, out IPrinter printer);
        /// <summary>
        /// 接続確認とAP検索まで
        /// </summary>
        /// <param name="executeClsNic"></param>
        /// <param name="apConnectedBeforeCls"></param>
        CLSProcessResult ConnectAndApSearchByPrinter(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter);
        /// <summary>
        /// Ends the CLS connection and returns the PC to an access point; the result tells apart a
        /// failed disconnect, a failed reconnect and success.
        /// </summary>
        CLSDisconnectResult DisconnectClsAndReconnectAp();
        /// <summary>
        /// プリンターにネット接続情報送信&無線設定終了処理
        /// </summary>
        /// <param name="selectedAp"></param>
        CLSProcessResult SendApInfoToPrinter(IAccessPoint selectedAp);
        /// <summary>
        /// プリンターにネット接続情報送信後、検出条件を引く指定するパラメータを変更してサーチ
        /// </summary>
        CLSChangePCSsidResult ChangePCSsidToSelectedTemporaryInCls();
        /// <summary>
        /// プリンターにネット接続情報送信後、検出条件を引く指定するパラメータを変更してサーチ
        /// </summary>
        CLSReconnectPCSsidResult ChangePCSsidToSelectedInCls();
        /// <summary>
        /// Puts the PC back on the SSID it used before CLS began; call this when a change made
        /// during CLS has to be rolled back.
        /// </summary>
        bool ReturnPCSsidToOriginalInCls();
        /// <summary>
        /// SSIDを指定するパラメータでAP検索
        /// </summary>
        /// <param name="accessPoint"></param>
        /// <returns></returns>
        bool SearchSelectedSsid(IAccessPoint accessPoint);
        /// <summary>
        /// AP接続（パスワードが取得できた場合）
        /// </summary>
        /// <param name="accessPoint"></param>
        /// <param name="apPassword"></param>
        /// <returns></returns>
        bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword);
        /// <summary>
        /// Tries the access point with a password the code obtains itself and returns that password
        /// through apPassword.
        /// </summary>
        bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword);
        /// <summary>
        /// Joins the CLS printer to an access point; true only when the connection was made.
        /// </summary>
        bool ConnectApToCLSPrinter();
        /// <summary>
        /// AP接続前のパスワードの桁数をチェック
        /// </summary>
        /// <param name="authentication"></param>
        /// <param name="apPassword"></param>
        /// <returns></returns>
        bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword);
        /// <summary>
        /// CLSプリンター接続確認処理
        /// </summary>
        /// <returns></returns>
        bool ClsConnectionCheck();
        /// <summary>
        /// Opens the given manual page in a browser.
        /// </summary>
        void OpenWebManual(string url);
        /// <summary>
        /// These four checks decide whether CLS can run, in automatic or manual form, and with or
        /// without a DHCP check. They return the NIC to use and the access point connected
        /// beforehand, so the PC can be returned to it afterwards.
        /// </summary>
        CLSInductionResult CheckExecutableAutoCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        CLSInductionResult CheckExecutableManualCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        CLSInductionResult CheckExecutableAutoCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        CLSInductionResult CheckExecutableManualCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        /// <summary>
        /// Opens the OS location settings; IsDeniedLocationService reports whether location access
        /// is currently refused.
        /// </summary>
        void OpenLocationService();
        bool IsDeniedLocationService();
    }
}
