using System;
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnclxml;
using Selnevel.IJ.Setup.Net.Cnmpu2;
using Selnevel.IJ.Setup.Net.Cnmpu3;
using Selnevel.IJ.Setup.Net.Cnwhdl;
using Selnevel.IJ.Setup.Net.Cnwidcs;
using Selnevel.IJ.Setup.Net.Cnwidif;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Net.Cnwiimm;
using Selnevel.IJ.Setup.Net.Cnwiius;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.Net.Evroro;
using Selnevel.IJ.Setup.Net.SetupHelper;
using Selnevel.IJ.Setup.Net.SetupHelper.SetupHelperCommHandler;
using Selnevel.IJ.Setup.UseCase.AddonPreparation;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Selnevel.IJ.Setup.UseCase.InitialSetup;
using Selnevel.IJ.Setup.UseCase.MyPreparation;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// Core layer dictionaries: the registry keys of the core, and what the use-case factory builds each core
    /// use case from (its services, their DLL wrappers and the wrappers' constructor arguments).
    /// </summary>
    internal partial class AppDictionaries : ICoreDictionaries
    {
        #region レジストリ辞書
        /// <summary>
        /// The setup's registry keys (HKLM) on a 32-bit system.
        /// </summary>
        public IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_86 { get; } = CreateRegistrySubKeyDictionary(@"SOFTWARE\Vendor\USetup");

        /// <summary>
        /// The setup's registry keys (HKLM) on a 64-bit system, where the companion apps' installers write the 32-bit view.
        /// </summary>
        public IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_64 { get; } = CreateRegistrySubKeyDictionary(@"SOFTWARE\WOW6432Node\Vendor\USetup");
        #endregion

        #region ユースケース・サービス・DLLラッパー辞書
        /// <summary>
        /// Core use case to its services.
        /// </summary>
        internal static IReadOnlyDictionary<Type, IEnumerable<Type>> UseCaseServiceTypeDictionary { get; } = new Dictionary<Type, IEnumerable<Type>>()
        {
            { typeof(ConnectionUseCase), new[] { typeof(SnmpLanSearchService), typeof(UsbSearchService), typeof(CablelessSetupService), typeof(WebManualService) } },
            { typeof(OnlineProcessUseCase), new[] { typeof(LatestProcessService), typeof(ApplicationDLProcessService) } },
            { typeof(MyPreparationUseCase), new[] { typeof(AppInstallService), typeof(AppExecuteService), typeof(AppInfoRegisterService), typeof(WebManualService) } },
            { typeof(AddonPreparationUseCase), new[] { typeof(AppInstallService), typeof(AppExecuteService), typeof(AppInfoRegisterService), typeof(WebManualService) } },
            { typeof(DriverSetupUseCase), new[] { typeof(DriverSetupService), typeof(TestPrintService), typeof(DefaultPrinterService), typeof(WebManualService), typeof(AppInfoRegisterService), typeof(SnmpLanSearchService) } },
            { typeof(InitialSetupUseCase), new[] { typeof(SmartGSDLProcessService), typeof(SmartGSService), typeof(PrinterCommunicationService), typeof(WebManualService) } },
        };

        /// <summary>
        /// Service to its DLL wrappers: SetupHelperWrapper comes first where it carries the cnwwapi, cnwidss and
        /// cnwiimm calls (to the elevated helper where they need it).
        /// </summary>
        internal static IReadOnlyDictionary<Type, IEnumerable<Type>> ServiceDllWrapperTypeDictionary { get; } = new Dictionary<Type, IEnumerable<Type>>()
        {
            { typeof(SnmpLanSearchService), new[] { typeof(EvroroWrapper) } },
            { typeof(UsbSearchService), new[] { typeof(SetupHelperWrapper), typeof(CnwiiusWrapper), typeof(Cnmpu3Wrapper) } },
            { typeof(CablelessSetupService), new[] { typeof(SetupHelperWrapper), typeof(CnwidifWrapper), typeof(CnwidcsWrapper) } },
            { typeof(WebManualService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(LatestProcessService), new[] { typeof(SetupHelperWrapper), typeof(CnwhdlWrapper) } },
            { typeof(ApplicationDLProcessService), new[] { typeof(CnwhdlWrapper) } },
            { typeof(AppInstallService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(AppExecuteService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(AppInfoRegisterService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(DriverSetupService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(TestPrintService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(DefaultPrinterService), new[] { typeof(SetupHelperWrapper) } },
            { typeof(SmartGSDLProcessService), new[] { typeof(CnwhdlWrapper) } },
            { typeof(SmartGSService), new[] { typeof(Cnmpu2Wrapper), typeof(Cnmpu3Wrapper), typeof(CnclxmlWrapper) } },
            { typeof(PrinterCommunicationService), new[] { typeof(Cnmpu2Wrapper), typeof(Cnmpu3Wrapper), typeof(CnclxmlWrapper) } },
        };

        /// <summary>
        /// DLL wrapper to its constructor arguments, made anew on each read (read once per factory): every
        /// SetupHelperWrapper shares one helper connection (administrator or standard user, per
        /// CoreConstants.IsAdminAuth; the helper exe beside this program) and one set of cnwwapi, cnwidss and
        /// cnwiimm wrappers for the calls it makes here.
        /// </summary>
        internal static IReadOnlyDictionary<Type, IEnumerable<object>> DllWrapperArgsDictionary
        {
            get
            {
                Func<string> getSetupHelperFolder = () => AppDomain.CurrentDomain.BaseDirectory;
                object commHandler = CoreConstants.IsAdminAuth
                    ? new AdminSetupHelperCommHandler(getSetupHelperFolder)
                    : (object)new StandardSetupHelperCommHandler(getSetupHelperFolder);
                return new Dictionary<Type, IEnumerable<object>>()
                {
                    { typeof(SetupHelperWrapper), new object[] { new object[] { commHandler, new CnwwapiWrapper(), new CnwidssWrapper(), new CnwiimmWrapper() } } },
                };
            }
        }
        #endregion

        private static IReadOnlyDictionary<RegistrySubKey, string> CreateRegistrySubKeyDictionary(string root)
        {
            return new Dictionary<RegistrySubKey, string>()
            {
                { RegistrySubKey.INSTALL_APPROOT, root },
                { RegistrySubKey.INSTALL_APP, root + @"\InstallApp" },
                { RegistrySubKey.LATEST_DEVICE, root + @"\LatestDevice" },
                { RegistrySubKey.INSTALLED_DEVICE, root + @"\InstalledDevice" },
                { RegistrySubKey.INSTALLED_DEVICE_SERIAL, root + @"\InstalledDeviceSerial" },
                { RegistrySubKey.EXECUTIONLOG, root + @"\ExecutionLog" },
            };
        }
    }
}
