using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Use case for driver installation, its follow-up work, printer icon, test print and device
    /// history in the registry.
    /// </summary>
    public interface IDriverSetupUseCase
    {
        /// <summary>
        /// レジストリに書き込みをする(新しいPrinterがBiDi探索で検出された時)
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="regType"></param>
        /// <param name="value"></param>
        void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value);
        /// <summary>
        /// レジストリにシリアル番号付き情報を書き込みをする(Printerが持つPortIdがGPの場合)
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
        /// 接続設定ファイル生成
        /// </summary>
        /// <param name="printer"></param>
        void CreateConnectInfo(IPrinter printer);
        /// <summary>
        /// ドライバインストール
        /// </summary>
        /// <param name="drvInstaller"></param>
        bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);
        /// <summary>
        /// 後処理
        /// </summary>
        /// <param name="drvInstaller"></param>
        bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);
        /// <summary>
        /// ドライバ管理者権限実行モジュールの確実な後処理
        /// </summary>
        void TerminateInstaller();
        /// <summary>
        /// プリンタアイコンの変更
        /// </summary>
        /// <param name="targetIcon"></param>
        void SetPrinterIconAsDefault(string targetIcon);
        /// <summary>
        /// Returns the icon of the installed printer; the next method returns the icon set as
        /// default, to pair with SetPrinterIconAsDefault.
        /// </summary>
        string GetInstalledPrinterIcon();
        string GetPrinterIconAsDefault();
        /// <summary>
        /// テスト印刷の実行
        /// </summary>
        /// <param name="printerName"></param>
        /// <returns></returns>
        bool SendTestPrint(string printerName);
        /// <summary>
        /// Reports whether the default printer setting can be changed.
        /// </summary>
        bool IsAvailableDefaultPrinterSetting();
        /// <summary>
        /// Creates the installer description passed to InstallDriver and AfterInstallDriver.
        /// </summary>
        IDrvInstaller CreateDrvInstallerInfo();
        /// <summary>
        /// Checks that the network printer can be reached.
        /// </summary>
        bool CheckInfraPrinterConnection(IInfraPrinter infraPrinter);
        /// <summary>
        /// Opens the system "Printers &amp; scanners" page together with the given manual page.
        /// </summary>
        void OpenAddPrintersAndScannersAndWebManual(string url);
    }
}
