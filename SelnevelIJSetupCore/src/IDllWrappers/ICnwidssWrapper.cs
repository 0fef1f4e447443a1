using System.Collections.Generic;

using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNWIDSSDLLのラッピングするインターフェース
    /// </summary>
    public interface ICnwidssWrapper
    {
        /// <summary>
        /// CNWIDSS設定情報用変数（1ビット単位）
        /// </summary>
        CnwidssError OptSetting(CnwidssSettingFlag settingFlags, uint settingInfo);

        /// <summary>
        /// CANONプリンタとの接続時アドバンスセット取得
        /// </summary>
        CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class;

        /// <summary>
        /// CANONプリンタとの接続時アドバンスセット取得
        /// </summary>
        CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class;

        /// <summary>
        /// CANONプリンタとの接続時アドバンスセット取得（IPv6 Global経由）
        /// </summary>
        CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class;

        /// <summary>
        /// CANONプリンタとの接続時アドバンスセット取得（IPv6 Global経由）
        /// </summary>
        CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class;

        /// <summary>
        /// CANONプリンタとの接続時アドバンスセット設定
        /// </summary>
        CnwidssError SetInfo<T>(
            string ipAddressStr,
            string macAddressStr,
            int currentConnectMode,
            T iCnwidssInfo,
            uint nicIndex) where T : class;

        /// <summary>
        ///  CANONプリンタとの接続時アドバンスセット設定（IPv6 Global経由）
        /// </summary>
        CnwidssError SetInfoByIpv6<T>(
            string ipAddressStr,
            string macAddressStr,
            int currentConnectMode,
            T iCnwidssInfo,
            uint nicIndex) where T : class;

        /// <summary>
        /// CANONプリンター接続前アクセスポイント情報一覧取得
        /// </summary>
        CnwidssError GetApSearchInfoList(
            string ipAddressStr,
            string macAddressStr,
            uint count,
            uint nicIndex,
            out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList);

        /// <summary>
        /// CANONプリンター接続前アクセスポイント情報一覧取得（IPv6 Global経由）
        /// </summary>
        CnwidssError GetApSearchInfoListByIpv6(
            string ipAddressStr,
            string macAddressStr,
            uint count,
            uint nicIndex,
            out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList);

        /// <summary>
        /// CANONプリンター接続前アクセスポイント探索実行
        /// </summary>
        CnwidssError ApSearchExecuteWithParams(
            string ipAddressStr,
            string macAddressStr,
            string ssid,
            string bSsid,
            int? channel,
            SupportFrequencyBand supportFrequencyBand,
            uint nicIndex);

        /// <summary>
        /// CANONプリンター接続前アクセスポイント探索実行（IPv6 Global経由）
        /// </summary>
        CnwidssError ApSearchExecuteWithParamsByIpv6(
            string ipAddressStr,
            string macAddressStr,
            string ssid,
            string bSsid,
            int? channel,
            SupportFrequencyBand supportFrequencyBand,
            uint nicIndex);

        /// <summary>
        /// CLSプリンタへの接続要求送信実行
        /// </summary>
        CnwidssError ConnectCLS(int nicIndex, string ssid, string bssid, out string oIpAddress);

        /// <summary>
        /// CLSプリンタへのDHCP変更なし接続要求送信実行
        /// </summary>
        CnwidssError ConnectCLSWithoutDhcpChange(int nicIndex, string ssid, string bssid, out string oIpAddress);

        /// <summary>
        /// CLSプリンタ情報から接続アクセスポイントへの再接続
        /// </summary>
        CnwidssError DisConnectCLS(ICnwidssSetupClsConnectInfo clsConnectInfo);

        /// <summary>
        /// CLSプリンタ情報からDHCP変更なし接続アクセスポイントへの再接続
        /// </summary>
        CnwidssError DisConnectCLSWithoutDhcpChange(ICnwidssSetupClsConnectInfo clsConnectInfo);

        /// <summary>
        /// CANONプリンタとの接続開始実行
        /// </summary>
        CnwidssError ExecuteCablelessSetup(
            int nicIndex,
            string ssid,
            string bssid,
            CnwidssCablelessSetupConnectType type,
            ICnwidssSetupInfraInfo cnwidssInfraInfo);

        /// <summary>
        /// オペレーションシステムに認識されている全てのネットワークインターフェース情報を取得
        /// 返却値：NICの総数、-1：情報取得失敗
        /// </summary>
        int EnumNicInfo(out List<ICnwidssSetupNicInfo> oCnwidssInfoList);

        /// <summary>
        /// 環境内のAPを検索し、その情報を保持する
        /// </summary>
        bool ScanAps(uint timeout, uint pollingWaitTime);

        /// <summary>
        /// 環境内のAP情報取得する。
        /// 戻り値：取得件数
        /// </summary>
        int EnumApInfo(out List<ICnwidssSetupApInfo> oCnwidssInfoList);

        /// <summary>
        /// OSに登録されているプロファイル情報を取得
        /// </summary>
        int EnumProfileInfo(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList);

        /// <summary>
        /// OSに登録されているプロファイル情報を取得（管理者権限が必要）
        /// </summary>
        bool EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList);

        /// <summary>
        /// OSに登録されているプロファイル情報を取得（パスワードは取得できない）
        /// </summary>
        int EnumProfileInfoWithoutPassword(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList);

        /// <summary>
        /// Ping実行
        /// </summary>
        int Ping(string ipAddressStr);

        /// <summary>
        /// プリンタとの接続情報保存
        /// </summary>
        CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName);

        /// <summary>
        /// プリンタとの接続情報保存
        /// </summary>
        CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex);

        /// <summary>
        /// プリンタとの接続情報保存(IPv6)
        /// </summary>
        CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName);

        /// <summary>
        /// プリンタとの接続情報保存(IPv6)
        /// </summary>
        CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex);

        /// <summary>
        /// セットアップバージョン取得
        /// </summary>
        int GetSetupVersion(string model);
    }
}
