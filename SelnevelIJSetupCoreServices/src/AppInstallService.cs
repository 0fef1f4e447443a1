using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreObjects.Installers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Installs the companion apps (ESP, EIR) from their downloaded installers and reads the EULA texts they
    /// bring.
    /// </summary>
    public class AppInstallService : ServiceBase, IAppInstallService
    {
        /// <summary>Exit code of an installer that needs a restart (ERROR_SUCCESS_REBOOT_REQUIRED).</summary>
        private const uint ExitCodeRebootRequired = 3010;

        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dllWrapperList">DLLラッパーリスト</param>
        public AppInstallService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Removes the install information the apps' installers left for this app.
        /// </summary>
        public void DeleteAppInstallRegSubkey()
        {
            var subKey = CoreDictionaries.GetRegistrySubKey(RegistrySubKey.INSTALL_APP);
            if (!string.IsNullOrEmpty(subKey))
            {
                this.cnwwapiWrapper?.CnwwapiDeleteRegKey(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey);
            }
        }

        /// <summary>
        /// Whether the app brings a text file for each EULA resource ID (beside its installer).
        /// </summary>
        public bool IsAvailableShowSendInfoEULA(string appPath, List<string> resourceIDs)
        {
            return resourceIDs?.Count > 0 && resourceIDs.All(id => File.Exists(EulaFilePath(appPath, id)));
        }

        /// <summary>
        /// The EULA texts of the app by resource ID; IDs without a file are left out.
        /// </summary>
        public Dictionary<string, string> GetShowSendInfoEULA(string appPath, List<string> resourceIDs)
        {
            return (resourceIDs ?? new List<string>())
                .Where(id => File.Exists(EulaFilePath(appPath, id)))
                .Distinct()
                .ToDictionary(id => id, id => File.ReadAllText(EulaFilePath(appPath, id)));
        }

        public bool InstallESP(IAppInstaller installer)
        {
            return this.Install(installer);
        }

        public bool InstallEIR(IAppInstaller installer)
        {
            return this.Install(installer);
        }

        public IAppInstaller CreateAppInstallerInfo()
        {
            return new AppInstaller();
        }

        private static string EulaFilePath(string appPath, string resourceID)
        {
            var folder = Directory.Exists(appPath) ? appPath : Path.GetDirectoryName(appPath ?? string.Empty);
            return Path.Combine(folder ?? string.Empty, resourceID ?? string.Empty);
        }

        /// <summary>
        /// Runs the installer with the printer and the user's region and language, and waits for it; the result
        /// and whether a restart is needed go into the installer information.
        /// </summary>
        private bool Install(IAppInstaller installer)
        {
            if (installer == null || this.cnwwapiWrapper == null || !File.Exists(installer.ExePath))
            {
                return false;
            }

            var cmdLine = string.Format(CultureInfo.InvariantCulture,
                "\"{0}\" /DEVICENAME:\"{1}\" /DEVICEID:\"{2}\" /REGION:{3} /RESIDENCE:{4} /LANG:{5} /SUBLANG:{6}",
                installer.ExePath, installer.DeviceName, installer.DeviceID, installer.Region, installer.Residence, installer.PrimaryLangID, installer.SubLangID);
            var result = this.cnwwapiWrapper.CnwwapiCreateProcessForLongTime(cmdLine, Path.GetDirectoryName(installer.ExePath), out var exitCode, CnwwapiDefine.ProcessTimeoutInfinite);
            installer.IsNeedReboot = exitCode == ExitCodeRebootRequired;
            installer.IsSuccess = result == CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS && (exitCode == 0 || installer.IsNeedReboot);
            return installer.IsSuccess;
        }
    }
}
