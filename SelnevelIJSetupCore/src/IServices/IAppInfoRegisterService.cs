using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// AppControllerサービスインターフェース
    /// </summary>
    public interface IAppInfoRegisterService
    {
        /// <summary>
        /// ファイヤーウォールのunblock登録
        /// </summary>
        bool RegistFirewallUnblock(string appPath, string appName);

        /// <summary>
        /// ファイヤーウォールのunblock削除
        /// </summary>
        bool UnregistFirewallUnblock(string appPath, string appName);

        /// <summary>
        /// Registry 情報を設定
        /// </summary>
        void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Registry 情報を設定 シリアルナンバー対応
        /// </summary>
        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Registry 情報を設定
        /// </summary>
        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// EULAのバージョンをレジストリに保存
        /// </summary>
        /// <param name="eulaPath">EULA配置パス</param>
        void SetRegistryEULAVersion(string eulaPath);

        /// <summary>
        /// ドライバインストール前のタイムスタンプを保存してから、
        /// 他アプリ(サポート機能、Print Information、WUF)に渡す
        /// </summary>
        bool GetSetupStartTimeForApps(out string timeStr);

        /// <summary>
        /// レジストリの任意送信情報同意情報を取得
        /// </summary>
        /// <param name="targetEntry">ターゲットレジストリキー</param>
        /// <param name="regValue">レジストリ値</param>
        void GetRegistryValueSendInfoAgree(SendInfoAgreeType targetEntry, out uint regValue);

        /// <summary>
        /// 任意送信情報の同意情報を保存
        /// </summary>
        /// <param name="version">EULAバージョン</param>
        /// <param name="isAgreeService">サービス向上目的同意結果</param>
        /// <param name="isAgreeAnalysis">お客様理解目的同意結果</param>
        void SaveSendInfoAgree(string version, bool isAgreeService, bool isAgreeAnalysis);

        /// <summary>
        /// 年齢確認回答結果の保存
        /// </summary>
        /// <param name="version">EULAバージョン</param>
        /// <param name="isVerifyAgeOver14">年齢確認回答結果</param>
        void SaveSendInfoAgreeAskAgeResult(string version, bool isVerifyAgeOver14);

        /// <summary>
        /// Registry に送信情報同意状況を設定
        /// </summary>
        void SetRegistrySendInfoAgree();

        /// <summary>
        /// プリンタ接続情報の作成
        /// </summary>
        /// <param name="printerInfo">プリンタ接続情報</param>
        void CreateConnectInfo(IPrinter printerInfo);

        /// <summary>
        /// ショートカットファイルを作成
        /// </summary>
        /// <param name="fullpath">フォルダパス</param>
        /// <param name="targetPath">ショートカット先パス</param>
        /// <param name="isDesktop">デスクトップに作成するか</param>
        void CreateShortcut(string fullpath, string targetPath, bool isDesktop);

        /// <summary>
        /// インターネット ショートカット作成
        /// </summary>
        /// <param name="fullPath">フルパス</param>
        /// <param name="urlPath">URLパス</param>
        void CreateInternetShortcut(string fullPath, string urlPath);

        /// <summary>
        /// フォルダの作成
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        void CreateDirectory(string folderPath);

        /// <summary>
        /// 同意情報レジストリキー有無のチェック
        /// </summary>
        /// <returns>有無：True=有, False=無 </returns>
        bool IsExistRegistrySendInfoAgree();
    }
}
