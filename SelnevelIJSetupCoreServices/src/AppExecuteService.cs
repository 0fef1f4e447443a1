/*
 * Launches external setup-related programs through the process wrapper and records each run's
 * outcome in a shared store of execution records. The constructor picks the process and helper
 * wrappers out of the supplied object list and wraps them in auto-logging proxies. The launch
 * methods build a quoted command line with FormattedString and run it. The silent EIR, AWI and
 * master setup runs then update or add an IAppExecuteInfo record matched by app ID. The master
 * setup run is guarded by a named mutex, and the result of that check is published through
 * IsEPMsetupAlreadyExecuted.
 */
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    public class AppExecuteService : ServiceBase, IAppExecuteService
    {
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        private readonly ISetupHelperWrapper setupHelperWrapper;

        /// <summary>
        /// Set to true when ExecuteEPMasterSetup finds the mutex already held, and to false when it
        /// acquires it, so callers can tell a refused launch from a failed one.
        /// </summary>
        public IUsageInfo IsEPMsetupAlreadyExecuted { get; } = new UsageInfo(nameof(IsEPMsetupAlreadyExecuted));

        private readonly string cmdLineSpacer = " ";

        /// <summary>
        /// These predicates select the stored record to overwrite in Update, one per application
        /// kind.
        /// </summary>
        private readonly Func<IAppExecuteInfo, bool> isEIRAppID = (value) => value.AppID == "EIR_";

        private readonly Func<IAppExecuteInfo, bool> isAWIAppID = (value) => value.AppID == "AWI_";

        private readonly Func<IAppExecuteInfo, bool> isEPMasterSetupAppID = (value) => value.AppID == CoreConstants.EPMasterSetupAppID;

        public AppExecuteService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // Takes the first object implementing the interface; if none is present, the as-cast
            // yields null and that null is what gets passed to the logger factory.
            cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.
                FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);

            setupHelperWrapper = LoggerFactory.CreateAutoLogger<ISetupHelperWrapper>(dllWrapperList.
                FirstOrDefault(d => d is ISetupHelperWrapper) as ISetupHelperWrapper);
        }

        /// <summary>
        /// Runs the executable in silent registration mode with the caller's timeout; if the file
        /// is missing it returns false and stores no record.
        /// </summary>
        public bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException(nameof(appInfo));
            }

            if (!IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            var cmdLine = CreateCommandLineForEISR(appInfo, "-REG2");
            var ret = ExecuteCommandLine(cmdLine, out _, appInfo.ExecuteTimeout);
            var execInfo = CreateAppExecuteInfo(appInfo);
            execInfo.IsSuccess = ret;

            // Update returns false when no stored record matches, and the record is then added, so
            // repeated runs replace the earlier result instead of piling up.
            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(isEIRAppID, execInfo))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(execInfo);
            }

            return ret;
        }

        /// <summary>
        /// Same command line as the silent run but with the browser argument and the zero-timeout
        /// overload; the outcome is not stored.
        /// </summary>
        public bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException(nameof(appInfo));
            }

            if (!IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            var cmdLine = CreateCommandLineForEISR(appInfo, "-OB");
            var ret = ExecuteCommandLine(cmdLine, out _);

            return ret;
        }

        /// <summary>
        /// The AWI executable is started with no arguments, only its quoted path.
        /// </summary>
        public bool ExecuteAWI(IAppExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException(nameof(appInfo));
            }

            if (!IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            var cmdLine = FormattedString(appInfo.ExePath);
            var ret = ExecuteCommandLine(cmdLine, out _);

            var execInfo = CreateAppExecuteInfo(appInfo);
            execInfo.IsSuccess = ret;

            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(isAWIAppID, execInfo))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(execInfo);
            }

            return ret;
        }

        /// <summary>
        /// The out value starts as an empty string so the caller gets a defined value even when the
        /// read fails; a new registry handler is built on every call.
        /// </summary>
        public bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value)
        {
            value = string.Empty;

            IAppRegistryHandler appHandler = new AppRegistryHandler(cnwwapiWrapper);
            if (appHandler == null)
            {
                return false;
            }
            var ret = appHandler.GetOtherAppRegistryValue(readRegistryEntry, entry, out string retValue);
            value = retValue;

            return ret;
        }

        /// <summary>
        /// Numeric variant of the registry read; the out value starts at zero for the same reason.
        /// </summary>
        public bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value)
        {
            value = 0;
            IAppRegistryHandler appHandler = new AppRegistryHandler(cnwwapiWrapper);
            if (appHandler == null)
            {
                return false;
            }
            var ret = appHandler.GetOtherAppRegistryValue(readRegistryEntry, entry, out uint retValue);
            value = retValue;

            return ret;
        }

        public IEIRExecuteInfo CreateEIRAppExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateEIRExecuteInfo();
        }

        public IAppExecuteInfo CreateAppExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateAppExecuteInfo();
        }

        public INSPHExecuteInfo CreateNSPHExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateNSPHExecuteInfo();
        }

        public bool LaunchSetupHelper()
        {
            return setupHelperWrapper.RunAs();
        }

        public void CloseSetupHelper()
        {
            setupHelperWrapper.Close();
        }

        public bool ExecuteEPMasterSetup()
        {
            // WaitOne with a zero timeout tests the named mutex without blocking, so a launch
            // already holding it in another thread or process makes this call return false at
            // once.
            var mu = new System.Threading.Mutex(false, "WMS Launcher");
            if (!mu.WaitOne(0, false))
            {
                IsEPMsetupAlreadyExecuted.UpdateByValue(true);
                mu.Dispose();

                return false;
            }

            IsEPMsetupAlreadyExecuted.UpdateByValue(false);

            // The executable path is the download location stored for the master setup app ID,
            // joined with the fixed relative path of the executable.
            var exePath = System.IO.Path.Combine(StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                .ListAllAsReadOnly().Where(x => x.AppID == CoreConstants.EPMasterSetupAppID).
                FirstOrDefault().AppFileFullPath, CoreConstants.EPMExePath);

            // Each part is quoted and joined with single spaces, giving a line of the form "exe"
            // "p1" "p2" "p3".
            var commandLine = string.Join(cmdLineSpacer,
                FormattedString(exePath),
                FormattedString(CoreConstants.EPMFirstExeParam),
                FormattedString(CoreConstants.EPMUserNameParam),
                FormattedString(CoreConstants.EPMIntegrationFolderParam));

            // Waits with no time limit, so the mutex stays held for the whole life of the launched
            // process and is released only after it ends.
            var ret = ExecuteCommandLineForLongTime(commandLine, out _, CnwwapiDefine.ProcessTimeoutInfinite);
            mu.ReleaseMutex();
            mu.Dispose();
            var execInfo = CreateAppExecuteInfo();
            execInfo.AppID = CoreConstants.EPMasterSetupAppID;
            execInfo.ExePath = exePath;
            execInfo.IsSuccess = ret;

            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(isEPMasterSetupAppID, execInfo))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(execInfo);
            }

            return ret;
        }

        /// <summary>
        /// Copies only the app ID and executable path into a fresh record; the caller sets
        /// IsSuccess afterwards.
        /// </summary>
        private static IAppExecuteInfo CreateAppExecuteInfo(IAppExecuteInfo appInfo)
        {
            var execInfo = AppExecuteInfoFactory.CreateAppExecuteInfo();
            execInfo.AppID = appInfo.AppID;
            execInfo.ExePath = appInfo.ExePath;

            return execInfo;
        }

        /// <summary>
        /// Success means only that the wrapper returned its success code; every caller discards the
        /// exit code.
        /// </summary>
        private bool ExecuteCommandLine(string cmdLine, out uint exitCode, uint timeout)
        {
            var retEnum = cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, timeout);
            if (retEnum != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes a timeout of 0 to the wrapper; how the wrapper treats that value is decided
        /// there.
        /// </summary>
        private bool ExecuteCommandLine(string cmdLine, out uint exitCode)
        {
            var retEnum = cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, 0);
            if (retEnum != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private bool ExecuteCommandLineForLongTime(string cmdLine, out uint exitCode, uint timeout)
        {
            var retEnum = cnwwapiWrapper.CnwwapiCreateProcessForLongTime(cmdLine, null, out exitCode, timeout);
            if (retEnum != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private bool IsExistFile(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collapses each doubled backslash into one and wraps the result in double quotes. For
        /// example, C: followed by two backslashes and dir becomes "C:\dir", while null becomes a
        /// pair of empty quotes.
        /// </summary>
        private string FormattedString(string str)
        {
            var specialSymbolRemoved = str?.Replace("\\\\", "\\") ?? string.Empty;
            return "\"" + specialSymbolRemoved + "\"";
        }

        /// <summary>
        /// Builds the quoted executable path, then the fixed first parameter and the mode argument
        /// unquoted, followed by the quoted device ID, printer name, language ID and registry key
        /// name. With mode -OB this gives "exe" P -OB "dev" "printer" "lang" "key". A null appInfo
        /// yields empty quoted fields.
        /// </summary>
        private string CreateCommandLineForEISR(IEIRExecuteInfo appInfo, string exeTypeArg)
        {
            var cmdLine = "{0} {1} {2} {3} {4} {5}";
            var formatString = string.Format(System.Globalization.CultureInfo.InvariantCulture, cmdLine,
                CoreConstants.EisFirstExeParam,
                exeTypeArg ?? string.Empty,
                FormattedString(appInfo?.DeviceID),
                FormattedString(appInfo?.PrinterName),
                FormattedString(appInfo?.LangID_ISO),
                FormattedString(appInfo?.RegKeyName));

            return FormattedString(appInfo?.ExePath) + cmdLineSpacer + formatString;
        }
    }
}
