using System.Collections.Generic;

using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// アプリケーションインストールサービスインターフェース
    /// </summary>
    public interface IAppInstallService
    {
        /// <summary>EIRストア優先モードRegistryInfo除去</summary>
        void DeleteAppInstallRegSubkey();

        /// <summary>EULA表示対象のアプリケーションかを判定する</summary>
        bool IsAvailableShowSendInfoEULA(string appPath, List<string> resourceIDs);

        /// <summary>EULA情報取得</summary>
        Dictionary<string, string> GetShowSendInfoEULA(string appPath, List<string> resourceIDs);

        /// <summary>ESPインストール</summary>
        bool InstallESP(IAppInstaller installer);

        /// <summary>EIRインストール</summary>
        bool InstallEIR(IAppInstaller installer);

        /// <summary>
        /// アプリ インストール情報作成
        /// </summary>
        IAppInstaller CreateAppInstallerInfo();
    }
}
