using System;
using System.Collections.Generic;

using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// CLS 初期接続状態設定を行うサービスインターフェース
    /// </summary>
    public interface ICablelessSetupService
    {
        /// <summary>設定対象のCLSプリンタ</summary>
        IClsPrinter TargetClsPrinter { get; set; }

        /// <summary>CLSプリンタ検索コールバック</summary>
        Action<IPrinter> SearchClsCallBackAction { get; set; }

        /// <summary>NIC情報取得コールバック</summary>
        Action<INic> GetNicInfoCallBackAction { get; set; }

        /// <summary>アクセスポイント検索コールバック</summary>
        Action<IAccessPoint> SearchApCallBackAction { get; set; }

        /// <summary>アクセスポイント検索コールバック(プリンタ周波数帯指定)</summary>
        Action<IAccessPoint> SearchApByPrinterCallBackAction { get; set; }

        /// <summary>CLSプリンタの周波数</summary>
        SupportFrequencyBand FrequencyOfPrinter { get; }

        /// <summary>CLS接続前の接続アクセスポイント</summary>
        IAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>PCが接続可能なアクセスポイント</summary>
        IAccessPoint ApMatchedWithPcConnected { get; set; }

        /// <summary>CLSプリンタ設定先アクセスポイント</summary>
        IAccessPoint ApSelectedForCls { get; set; }

        /// <summary>対象のCLSアクセスポイント</summary>
        IAccessPoint TargetClsAp { get; }

        /// <summary>CLSプリンタとの直接通信後のISは初期接続したかどうか</summary>
        bool? IsInitSetupStateViaCLSConnection { get; }

        /// <summary>
        /// CLSプリンタのInfra通信情報予約がホストSSID許可をサポートするかどうか。
        /// </summary>
        bool? IsPrinterSupportAuthOfHostSsidByReserveInfraInfo { get; }

        /// <summary>CLSプリンタの再起動が必要かどうか</summary>
        bool? IsNeedRebootClsPrinter { get; }

        /// <summary>BSSIDの完全一致による設定が必要かどうか</summary>
        bool IsBSSIDCompareNeeded { get; }

        /// <summary>
        /// WIFIセットアップ利用結果
        /// </summary>
        IUsageInfo IsGetSuccessfulPW { get; }

        /// <summary>
        /// CLSプリンタとAPを検索する
        /// </summary>
        /// <returns>処理結果</returns>
        bool SearchClsAndAps();

        /// <summary>
        /// CLS周波数とAP周波数帯の不一致確認
        /// </summary>
        /// <param name="apList"> AP情報リスト </param>
        /// <returns> CLS周波数とAP周波数帯の不一致結果 </returns>
        bool IsMismatchFrequency(List<IAccessPoint> apList);

        /// <summary>
        /// 当該PCに搭載されているすべてのNIC（有線・無線・仮想インターフェース）情報を取得する
        /// </summary>
        /// <returns>列挙したNIC</returns>
        IEnumerable<INic> GetAllNics();

        /// <summary>
        /// CLSプリンタ接続処理
        /// </summary>
        /// <returns>処理結果</returns>
        bool ConnectClsPrinter();

        /// <summary>
        /// CLSプリンタ接続し、初期接続状態値を確認する
        /// </summary>
        /// <returns>処理結果</returns>
        bool ConnectClsPrinterAndCheckInitSetupState();

        /// <summary>
        /// Infra情報をCLSプリンタに予約する。
        /// </summary>
        /// <returns> 予約結果 </returns>
        CLSReserveResult ReserveInfraInfoToClsPrinter();

        /// <summary>Initialize処理</summary>
        /// <param name="executeClsNic">CLS専用NICの情報</param>
        /// <param name="apConnectedBeforeCls">CLS接続前のNIC接続先AccessPoint</param>
        /// <param name="clsPrinter">CLSプリンタの情報</param>
        /// <returns>処理結果</returns>
        bool InitializeCls(
            INic executeClsNic,
            IAccessPoint apConnectedBeforeCls,
            IClsPrinter clsPrinter);

        /// <summary>ClsApSearch処理</summary>
        /// <returns>処理結果</returns>
        DesignatedCLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp);

        /// <summary>ClsApSearch処理</summary>
        /// <returns>処理結果</returns>
        bool FullApSearch();

        /// <summary>Cls切断処理</summary>
        /// <returns>処理結果</returns>
        CLSDisconnectResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// ユーザーに選択されたアクセスポイント情報をCLSへ送信
        /// </summary>
        /// <returns> CLSプリンタへの送信結果</returns>
        CLSProcessResult SendInfraInfoToPrinter();

        /// <summary>
        /// CLS専用NIC向けのアクセスポイント変更処理
        /// </summary>
        /// <returns> CLS専用NICでのアクセスポイント変更結果</returns>
        CLSChangePCSsidResult ChangePCSsidToSelectedTemporary();

        /// <summary>
        /// PCで設定中のアクセスポイントに再度接続する
        /// </summary>
        /// <returns> 再接続結果</returns>
        CLSReconnectPCSsidResult ChangePCSsidToSelected();

        /// <summary>
        /// iPAS型番のパスワードで接続を試みる
        /// </summary>
        /// <returns> 接続あり：true、接続なし：false</returns>
        bool ReturnPCSsidToOriginal();

        /// <summary>指定したアクセスポイントをAP検索を行う</summary>
        /// <param name="accessPoint">指定するAP情報</param>
        /// <returns>処理結果、true：成功、false：失敗</returns>
        bool SearchTargetAp(IAccessPoint accessPoint);

        /// <summary>
        /// 初期設定ツール実行時のCLSプリンタとの接続可否を確認する
        /// </summary>
        /// <returns>処理結果</returns>
        bool ClsConnectionCheck();

        /// <summary>
        /// 利用可能なCLSプリンタの存在確認を行う
        /// </summary>
        /// <returns>処理結果</returns>
        bool ClsExistenceCheck();

        /// <summary>
        /// 入力したパスワードの利用可否確認
        /// </summary>
        /// <param name="accessPoint"> アクセスポイント </param>
        /// <param name="apPassword"> アクセスポイントのパスワード </param>
        /// <returns>処理結果</returns>
        bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword);

        /// <summary>
        /// アクセスポイントに直接接続して、入力したパスワードを取得する
        /// </summary>
        /// <param name="accessPoint"> アクセスポイント </param>
        /// <param name="apPassword"> アクセスポイントのパスワード </param>
        /// <returns>処理結果</returns>
        bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword);

        /// <summary>アクセスポイントに接続する</summary>
        /// <returns>処理結果</returns>
        bool ConnectApToCLSPrinter();

        /// <summary>
        ///  Password 文字チェック（WPA2 32byte）
        /// </summary>
        /// <param name="authentication"> 認証方式 </param>
        /// <returns> true: 条件以内, false: 条件以外 </returns>
        bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword);

        /// <summary>
        /// インターネットにアクセスする許可があるかどうかを確認
        /// </summary>
        /// <returns> 許可：true、不許可：false </returns>
        bool IsInternetEnabled();

        /// <summary>
        ///  位置情報サービスの設定を開く
        /// </summary>
        void OpenLocationService();

        /// <summary>
        /// 位置情報サービスの設定を取得
        /// </summary>
        /// <returns> false:位置情報サービスが拒否、true:位置情報サービスが許可する </returns>
        bool IsDeniedLocationService();

        /// <summary>
        /// 他プロセスでの位置情報サービスの設定を取得
        /// </summary>
        /// <returns> false:位置情報サービスが拒否、true:位置情報サービスが許可する </returns>
        bool IsDeniedLocationServiceForOtherProcess();

        /// <summary>
        /// CLSプリンタ再起動有無判定
        /// </summary>
        void CheckNeedRebootClsPrinter();

        /// <summary>
        /// 対象CLSプリンタのAP検索がBSSIDをサポートしているか判定し、
        /// 結果をIsBSSIDCompareNeededに保持する。
        /// </summary>
        void CheckAPSearchSupportBSSID();

        /// <summary>
        /// プリンタ機種依存文字'&'を含むパスワードのWPA3での設定可否の確認
        /// </summary>
        void GetWPA3Passkeylength();
    }
}
