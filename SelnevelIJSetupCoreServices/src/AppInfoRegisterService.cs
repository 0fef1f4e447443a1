using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Registers what the setup leaves on the PC: firewall exceptions, the installed and latest devices and the
    /// consents in the registry (HKLM, through the helper where the wrapper routes it), shortcuts and the printer's
    /// connection information.
    /// </summary>
    public class AppInfoRegisterService : ServiceBase, IAppInfoRegisterService
    {
        /// <summary>
        /// Every registry read and write of this service goes to HKLM.
        /// </summary>
        private const CnwwapiHkeyFlag Hklm = CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM;

        private readonly ICnwwapiWrapper cnwwapiWrapper;
        private readonly ICnwidssWrapper cnwidssWrapper;

        /// <summary>Consents saved for SetRegistrySendInfoAgree, by entry.</summary>
        private readonly Dictionary<SendInfoAgreeType, object> sendInfoAgree = new Dictionary<SendInfoAgreeType, object>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dllWrapperList">DLLラッパーリスト</param>
        public AppInfoRegisterService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The first wrapper of each kind in the list is used.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
            this.cnwidssWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as ICnwidssWrapper);
        }

        public bool RegistFirewallUnblock(string appPath, string appName)
        {
            // The exception covers all firewall profiles. The result is false when there is no
            // cnwwapi wrapper.
            return this.cnwwapiWrapper?.CnwwapiAddFirewallSetting(appPath, appName, CnwwapiFirewallProfile.CNWWAPI_FW_PROFILE_FLAG_ALL, appName) ?? false;
        }

        public bool UnregistFirewallUnblock(string appPath, string appName)
        {
            return this.cnwwapiWrapper?.CnwwapiRemoveFirewallSetting(appPath, appName) ?? false;
        }

        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            this.SetValue($@"{CoreDictionaries.GetRegistrySubKey(RegistrySubKey.INSTALLED_DEVICE)}\{printerCategory}\{deviceID}", entry, regType, value);
        }

        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            this.SetValue($@"{CoreDictionaries.GetRegistrySubKey(RegistrySubKey.INSTALLED_DEVICE_SERIAL)}\{printerCategory}\{deviceID}\{serialNumber}", entry, regType, value);
        }

        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            this.SetValue(CoreDictionaries.GetRegistrySubKey(RegistrySubKey.LATEST_DEVICE), entry, regType, value);
        }

        /// <summary>
        /// Keeps the version of the EULA file (the Version key of its [EULA] section) with the consents.
        /// </summary>
        public void SetRegistryEULAVersion(string eulaPath)
        {
            // The version is written only when the INI value was read. Otherwise the stored value
            // stays as it was.
            if (this.cnwwapiWrapper?.CnwwapiGetStringFromINI(eulaPath, "EULA", "Version", out var version) == true)
            {
                this.SetValue(CoreConstants.RegistryKeyForSendInfoAgree, "EULAVersion", RegistryEntryType.REGENTRY_STRING, version);
            }
        }

        /// <summary>
        /// Takes the time now, keeps it as the start of this setup and gives it to the apps that ask for it.
        /// </summary>
        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            timeStr = null;
            if (this.cnwwapiWrapper?.CnwwapiGetSystemTimeAsFileTime(out timeStr) != true)
            {
                return false;
            }

            // The result is false when the time cannot be read or stored. timeStr still holds the
            // time when only the write failed.
            return this.SetValue(CoreDictionaries.GetRegistrySubKey(RegistrySubKey.EXECUTIONLOG), "SetupStartTime", RegistryEntryType.REGENTRY_STRING, timeStr);
        }

        public void GetRegistryValueSendInfoAgree(SendInfoAgreeType targetEntry, out uint regValue)
        {
            // Any failure, a missing entry included, reads as 0.
            if (this.cnwwapiWrapper?.CnwwapiGetRegValue(Hklm, CoreConstants.RegistryKeyForSendInfoAgree, targetEntry.ToString(), out regValue) != true)
            {
                regValue = 0;
            }
        }

        public void SaveSendInfoAgree(string version, bool isAgreeService, bool isAgreeAnalysis)
        {
            // Consents are kept in memory until SetRegistrySendInfoAgree. Both save methods share
            // the version entry, so the last call wins.
            this.sendInfoAgree[SendInfoAgreeType.SENDINFO_VERSION] = version ?? string.Empty;
            // The values are uint, not int, because only a uint is written as a DWORD; anything
            // else is written as a string.
            this.sendInfoAgree[SendInfoAgreeType.SENDINFO_SERVICE] = isAgreeService ? 1u : 0u;
            this.sendInfoAgree[SendInfoAgreeType.SENDINFO_ANALYSIS] = isAgreeAnalysis ? 1u : 0u;
        }

        public void SaveSendInfoAgreeAskAgeResult(string version, bool isVerifyAgeOver14)
        {
            this.sendInfoAgree[SendInfoAgreeType.SENDINFO_VERSION] = version ?? string.Empty;
            this.sendInfoAgree[SendInfoAgreeType.SENDINFO_VERIFY_AGE_OVER14] = isVerifyAgeOver14 ? 1u : 0u;
        }

        /// <summary>
        /// Writes the saved consents to the registry.
        /// </summary>
        public void SetRegistrySendInfoAgree()
        {
            // Entries never saved are left untouched in the registry. The saved ones stay in
            // memory, so calling again writes them again.
            foreach (var pair in this.sendInfoAgree)
            {
                this.SetValue(CoreConstants.RegistryKeyForSendInfoAgree, pair.Key.ToString(),
                    pair.Value is uint ? RegistryEntryType.REGENTRY_DWORD : RegistryEntryType.REGENTRY_STRING, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Saves the printer's connection information (address, MAC address, serial number, model).
        /// </summary>
        public void CreateConnectInfo(IPrinter printerInfo)
        {
            // Only infrastructure printers have connection information; other printers are skipped
            // without a log.
            if (this.cnwidssWrapper == null || !(printerInfo is IInfraPrinter infraPrinter))
            {
                return;
            }

            // The model is the MDL field of the device ID, or empty when there is no device ID.
            var model = string.IsNullOrEmpty(printerInfo.DeviceID) ? string.Empty : UsbSearchServiceBase.ParseDeviceID(printerInfo.DeviceID, DeviceIDTagType.MDL);
            var result = infraPrinter.IsIPv6Printer
                ? this.cnwidssWrapper.SaveConnectInfoByIpv6(infraPrinter.IPAddressStr, infraPrinter.MacAddress, printerInfo.SerialNumber, model)
                : this.cnwidssWrapper.SaveConnectInfo(infraPrinter.IPAddressStr, infraPrinter.MacAddress, printerInfo.SerialNumber, model);
            // A failure is only logged; the caller is not told.
            if (result != CnwidssError.Cnwidss_E_OK)
            {
                CrossModelHandler.TraceLog($"CreateConnectInfo: {result}");
            }
        }

        public void CreateShortcut(string fullpath, string targetPath, bool isDesktop)
        {
            this.cnwwapiWrapper?.CnwwapiCreateLink(fullpath, targetPath, true, isDesktop);
        }

        public void CreateInternetShortcut(string fullPath, string urlPath)
        {
            this.cnwwapiWrapper?.CreateInternetShortcut(fullPath, urlPath);
        }

        public void CreateDirectory(string folderPath)
        {
            this.cnwwapiWrapper?.CreateDirectory(folderPath);
        }

        public bool IsExistRegistrySendInfoAgree()
        {
            return this.cnwwapiWrapper?.CnwwapiIsExistsRegKey(Hklm, CoreConstants.RegistryKeyForSendInfoAgree) ?? false;
        }

        private bool SetValue(string subKey, string entry, RegistryEntryType regType, string value)
        {
            // The key is created or opened before every write. An empty subKey gives false without
            // touching the registry.
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(subKey) || !this.cnwwapiWrapper.CnwwapiCreateRegKey(Hklm, subKey))
            {
                return false;
            }

            switch (regType)
            {
                case RegistryEntryType.REGENTRY_DWORD:
                    // DWORD and QWORD values arrive as decimal text. Text that does not parse
                    // gives false and writes nothing.
                    return uint.TryParse(value, out var dword) && this.cnwwapiWrapper.CnwwapiSetRegValue(Hklm, subKey, entry, dword);
                case RegistryEntryType.REGENTRY_QWORD:
                    return ulong.TryParse(value, out var qword) && this.cnwwapiWrapper.CnwwapiSetRegValue(Hklm, subKey, entry, qword);
                default:
                    // A null value is written as an empty string.
                    return this.cnwwapiWrapper.CnwwapiSetRegValue(Hklm, subKey, entry, value ?? string.Empty);
            }
        }
    }
}
