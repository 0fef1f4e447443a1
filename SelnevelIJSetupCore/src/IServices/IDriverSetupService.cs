using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// ドライバインストールサービスインターフェース
    /// </summary>
    public interface IDriverSetupService
    {
        /// <summary>
        /// プリンタ名的登録した名前
        /// </summary>
        string PrinterFriendlyName { get; }

        /// <summary>ドライバインストール処理</summary>
        bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>ドライバインストール実行後処理</summary>
        bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>ドライバインストール実行中断</summary>
        void TerminateInstallDriver();

        /// <summary>プリンタドライバインストール情報作成</summary>
        IDrvInstaller CreateDrvInstallerInfo();

        /// <summary>Windows標準機能「プリンターとスキャナー」アプリの起動</summary>
        void OpenAddPrintersAndScanners();
    }
}
