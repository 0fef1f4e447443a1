using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.ICoreObjects;


namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Use case for the steps after driver setup: companion app install and launch, shortcuts,
    /// connection info file and the device history kept in the registry.
    /// </summary>
    public interface IAddonPreparationUseCase
    {
        /// <summary>
        /// ウェブページオープン
        /// </summary>
        void OpenEndWebsite(string url);

        /// <summary>
        /// デスクトップにショートカットを作成する
        /// </summary>
        /// <param name="urlPath"></param>
        /// <param name="fileName"></param>
        void CreateDesktopShortcut(string urlPath, string fileName);

        /// <summary>
        /// スタートメニューにショートカットを作成する
        /// </summary>
        /// <param name="urlPath"></param>
        /// <param name="folderName"></param>
        /// <param name="fileName"></param>
        void CreateStartmenuShortcut(string urlPath, string folderName, string fileName);

        /// <summary>
        /// インストールExecute-Installer(EIR)
        /// </summary>
        /// <param name="installer"></param>
        /// <returns></returns>
        bool InstallEIR(IAppInstaller installer);

        /// <summary>
        /// EIRの起動判定
        /// </summary>
        /// <returns></returns>
        bool IsNeedExecuteEIR();

        /// <summary>
        /// EIRの起動判定後パスの取得＆EIRパスの保存をする
        /// </summary>
        bool GetEIRExecutePath(out string path);

        /// <summary>
        /// サイレント起動のEIR実行
        /// </summary>
        /// <param name="appInfo"></param>
        /// <returns></returns>
        bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo);

        /// <summary>
        /// ブラウザを開く起動のEIR実行
        /// </summary>
        /// <param name="appInfo"></param>
        /// <returns></returns>
        bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo);

        /// <summary>
        /// Launches the app described by appInfo and returns whether the launch succeeded; it takes
        /// a plain IAppExecuteInfo, unlike the two EIR launch methods above.
        /// </summary>
        bool ExecuteAWI(IAppExecuteInfo appInfo);

        /// <summary>
        /// 接続設定ファイル生成
        /// </summary>
        /// <param name="printer"></param>
        void CreateConnectInfo(IPrinter printer);

        /// <summary>
        /// レジストリに書き込みをする(インストールデバイス情報を記録)
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="regType"></param>
        /// <param name="value"></param>
        void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// レジストリにシリアル番号付き情報を書き込みをする
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="regType"></param>
        /// <param name="value"></param>
        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// レジストリに書き込みをする(最新のデバイス情報を記録)
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="regType"></param>
        /// <param name="value"></param>
        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// IJSetup起動履歴(現在日時)をレジストリから取得する
        /// </summary>
        /// <param name="timeStr"></param>
        /// <returns></returns>
        bool GetSetupStartTimeForApps(out string timeStr);

        /// <summary>
        /// ESP、EIRのインストール状態を記録するレジストリを削除する
        /// </summary>
        void DeleteAppInstallRegistry();

        /// <summary>
        /// AppInstaller情報を生成
        /// </summary>
        /// <returns></returns>
        IAppInstaller CreateAppInstallerInfo();

        /// <summary>
        /// AppExecuteInfo情報を生成
        /// </summary>
        /// <returns></returns>
        IAppExecuteInfo CreateAppExecuteInfo();

        /// <summary>
        /// EIRAppExecuteInfo情報を生成
        /// </summary>
        /// <returns></returns>
        IEIRExecuteInfo CreateEIRAppExecuteInfo();

    }
}
