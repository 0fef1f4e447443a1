namespace Selnevel.IJ.Setup.Net.SetupHelper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// Handle api calling.
    /// </summary>
    public class SetupHelperWrapper : DllWrapperBase, ISetupHelperWrapper, ICnwwapiWrapper, ICnwidssWrapper, ICnwiimmWrapper
    {
        /// <summary>
        /// The setup helper.
        /// </summary>
        private readonly IApiHandler setupHelperHandler;

        /// <summary>
        /// The setup helper.
        /// </summary>
        private readonly ISetupHelperCommHandler setupHelperCommHandler;

        /// <summary>
        /// The wrappers.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// The wrappers.
        /// </summary>
        private readonly ICnwidssWrapper cnwidssWrapper;

        /// <summary>
        /// The wrappers.
        /// </summary>
        private readonly ICnwiimmWrapper cnwiimmWrapper;
        
        /// <summary>
        /// The DLL Wrappers.
        /// </summary>
        private readonly IEnumerable<object> wrapperDictionary;

        /// <summary>
        ///  Initializes a new instance of the <see cref="SetupHelperWrapper" /> class.
        /// </summary>
        /// <param name="objectArgs">
        /// The DLL Wrappers.
        /// </param>
        public SetupHelperWrapper(object[] objectArgs)
        {
            // Each dependency is picked out of objectArgs by type, and the first match wins. Any
            // dependency that is absent stays null. Null arguments are also tolerated, because the
            // "is" test is false for null. The comm handler is wrapped for automatic logging
            // before it is stored.
            this.setupHelperCommHandler = LoggerFactory.CreateAutoLogger<ISetupHelperCommHandler>(objectArgs.FirstOrDefault(obj => obj is ISetupHelperCommHandler) as ISetupHelperCommHandler);
            this.cnwwapiWrapper = objectArgs.FirstOrDefault(obj => obj is ICnwwapiWrapper) as ICnwwapiWrapper;
            this.cnwidssWrapper = objectArgs.FirstOrDefault(obj => obj is ICnwidssWrapper) as ICnwidssWrapper;
            this.cnwiimmWrapper = objectArgs.FirstOrDefault(obj => obj is ICnwiimmWrapper) as ICnwiimmWrapper; 
            // The order here is the order in which the local ApiHandler receives the wrappers.
            // Entries may be null when a wrapper was not supplied.
            this.wrapperDictionary = new List<object>
                                     {
                                         this.cnwwapiWrapper, 
                                         this.cnwidssWrapper, 
                                         this.cnwiimmWrapper
                                     };
            // The local fallback handler. Every call that the helper process does not accept ends
            // up here, so it is built from the same wrappers the class exposes.
            this.setupHelperHandler = LoggerFactory.CreateAutoLogger<ApiHandler>(new ApiHandler(this.wrapperDictionary));
        }

        /// <summary>
        /// Gets 'SetupHelper' process path.
        /// </summary>
        /// <value>
        /// The SetupHelper process path.
        /// </value>
        public string SetupHelperPath
        {
            // An empty string means no comm handler is present, and therefore no helper path is
            // known.
            get { return this.setupHelperCommHandler?.SetupHelperPath ?? string.Empty; }
        }

        /// <summary>
        /// SetupHelperWrappers the RunAs.
        /// </summary>
        /// <returns>
        /// true if success false otherwise
        /// </returns>
        public bool RunAs()
        {
            // Returns false, and does not throw, when there is no comm handler.
            return this.setupHelperCommHandler?.RunAs() ?? false;
        }

        /// <summary>
        /// SetupHelperWrappers the close.
        /// </summary>
        /// <returns>
        /// true if success false otherwise
        /// </returns>
        public bool Close()
        {
            // Returns false, and does not throw, when there is no comm handler.
            return this.setupHelperCommHandler?.Close() ?? false;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiAddFirewallSetting.
        /// </summary>
        /// <param name="path">
        /// path
        /// </param>
        /// <param name="name">
        /// name
        /// </param>
        /// <param name="fwProfile">
        /// fbprofile
        /// </param>
        /// <param name="description">
        /// description
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiAddFirewallSetting(string path, string name, CnwwapiFirewallProfile fwProfile, string description)
        {
            // The order of the arguments must match the parameter order of the target API, because
            // the handlers receive a positional array.
            object[] args = {path, name, fwProfile, description};
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiCreateLink.
        /// </summary>
        /// <param name="destPath">
        /// destPath
        /// </param>
        /// <param name="linkURL">
        /// linkURL
        /// </param>
        /// <param name="isNeedUpdate">
        /// isNeedUpdate
        /// </param>
        /// <param name="isCreateDesktop">
        /// isCreateDesktop
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiCreateLink(string destPath, string linkURL, bool isNeedUpdate, bool isCreateDesktop)
        {
            object[] args = { destPath, linkURL, isNeedUpdate, isCreateDesktop };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiCreateProcess.
        /// </summary>
        /// <param name="cmdLine">
        /// cmdLine
        /// </param>
        /// <param name="currentDir">
        /// currentDir
        /// </param>
        /// <param name="exitCode">
        /// exitCode
        /// </param>
        /// <param name="waitProcessTimeout">
        /// waitProcessTimeout
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwwapiError CnwwapiCreateProcess(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            // Slot 2 stands in for the out exitCode. The handler writes it back into args, which
            // is why args is passed by ref.
            object[] args = { cmdLine, currentDir, null, waitProcessTimeout };
            // A null result, meaning no result was produced, is reported as CNWWAPI_ERROR_EXTERNAL
            // rather than as success.
            var result = this.ExecuteWrapperAPI<CnwwapiError?>(ref args) ?? CnwwapiError.CNWWAPI_ERROR_EXTERNAL;
            // exitCode falls back to 0 when the slot is missing, is not a uint, or args was
            // replaced with null. A 0 exit code therefore does not by itself prove the process
            // ran.
            exitCode = (args?.ElementAtOrDefault(2) as uint?) ?? 0;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiCreateProcessForLongTime.
        /// </summary>
        /// <param name="cmdLine">
        /// cmdLine
        /// </param>
        /// <param name="currentDir">
        /// currentDir
        /// </param>
        /// <param name="exitCode">
        /// exitCode
        /// </param>
        /// <param name="waitProcessTimeout">
        /// waitProcessTimeout
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwwapiError CnwwapiCreateProcessForLongTime(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            // Same slot layout as CnwwapiCreateProcess. Slot 2 is filled with the exit code.
            object[] args = { cmdLine, currentDir, null, waitProcessTimeout };
            var result = this.ExecuteWrapperAPI<CnwwapiError?>(ref args) ?? CnwwapiError.CNWWAPI_ERROR_EXTERNAL;
            exitCode = (args?.ElementAtOrDefault(2) as uint?) ?? 0;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiCreateProcessUserAuthority.
        /// </summary>
        /// <param name="cmdLine">
        /// cmdLine
        /// </param>
        /// <param name="currentDir">
        /// currentDir
        /// </param>
        /// <param name="exitCode">
        /// exitCode
        /// </param>
        /// <param name="waitProcessTimeout">
        /// waitProcessTimeout
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwwapiError CnwwapiCreateProcessUserAuthority(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            // Same slot layout as CnwwapiCreateProcess. Slot 2 is filled with the exit code.
            object[] args = { cmdLine, currentDir, null, waitProcessTimeout };
            var result = this.ExecuteWrapperAPI<CnwwapiError?>(ref args) ?? CnwwapiError.CNWWAPI_ERROR_EXTERNAL;
            exitCode = (args?.ElementAtOrDefault(2) as uint?) ?? 0;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiCreateRegKey.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiCreateRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            object[] args = { cnwwapiKey, subKey };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiDeleteProxy.
        /// </summary>
        /// <param name="targetName">
        /// targetName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiDeleteProxy(string targetName)
        {
            object[] args = { targetName };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiDeleteRegKey.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiDeleteRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            object[] args = { cnwwapiKey, subKey };
            return this.ExecuteWrapperAPI<bool>(ref args); 
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiEnumPorts.
        /// </summary>
        /// <param name="portName">
        /// portName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiEnumPorts(out List<string> portName)
        {
            // A single empty slot that receives the port list.
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            // The out value is null when the slot holds anything other than a List<string>,
            // whatever the returned bool says.
            portName = args?.ElementAtOrDefault(0) as List<string>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetAdaptersInfo.
        /// </summary>
        /// <param name="nicInfo">
        /// nicInfo
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> nicInfo)
        {
            // A single empty slot that receives the adapter list.
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            nicInfo = args?.ElementAtOrDefault(0) as List<ICnwwapiNicInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetDefaultBrowserPath.
        /// </summary>
        /// <param name="path">
        /// path
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetDefaultBrowserPath(out string path)
        {
            // A single empty slot that receives the browser path.
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            path = args?.ElementAtOrDefault(0) as string;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetDefaultPrinter.
        /// </summary>
        /// <param name="printerName">
        /// printerName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetDefaultPrinter(out string printerName)
        {
            // A single empty slot that receives the printer name.
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            printerName = args?.ElementAtOrDefault(0) as string;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetRegMultiString.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <param name="entry">
        /// entry
        /// </param>
        /// <param name="getString">
        /// getString
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out string[] getString)
        {
            // Slot 3 receives the multi-string value.
            object[] args = {cnwwapiKey, subKey, entry, null};
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            getString = args?.ElementAtOrDefault(3) as string[];
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetRegValue.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <param name="entry">
        /// entry
        /// </param>
        /// <param name="getValue">
        /// getValue
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out T getValue) where T : IComparable
        {
            // Slot 3 receives the value. T is passed to the handler so that it can read the typed
            // registry value.
            object[] args = {cnwwapiKey, subKey, entry, null};
            var result = this.ExecuteWrapperAPI<bool, T>(ref args);
            // This is a hard cast, not an "as". If slot 3 holds a different type, it throws
            // InvalidCastException. If the slot is null, getValue is default(T).
            getValue = args?.ElementAtOrDefault(3) == null ? default : (T)args[3];
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetStringFromINI.
        /// </summary>
        /// <param name="iniPath">
        /// iniPath
        /// </param>
        /// <param name="section">
        /// section
        /// </param>
        /// <param name="key">
        /// key
        /// </param>
        /// <param name="retString">
        /// retString
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetStringFromINI(string iniPath, string section, string key, out string retString)
        {
            // Slot 3 receives the INI string.
            object[] args = { iniPath, section, key, null };
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            retString = args?.ElementAtOrDefault(3) as string;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiGetSystemTimeAsFileTime.
        /// </summary>
        /// <param name="timeStr">
        /// timeStr
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiGetSystemTimeAsFileTime(out string timeStr)
        {
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            timeStr = args?.ElementAtOrDefault(0) as string;
            return result;
        }
       
        /// <summary>
        /// SetupHelperWrappers the CnwwapiIsEnableOSDefaultPrinterFuncStatus.
        /// </summary>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiIsEnableOSDefaultPrinterFuncStatus()
        {
            // A null args array is how the handlers are told that the API takes no arguments.
            object[] args = null;
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiIsExistsRegKey.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiIsExistsRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            object[] args = { cnwwapiKey, subKey };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }
      
        /// <summary>
        /// SetupHelperWrappers the CnwwapiReadProxy.
        /// </summary>
        /// <param name="target">
        /// target
        /// </param>
        /// <param name="userName">
        /// userName
        /// </param>
        /// <param name="password">
        /// password
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiReadProxy(string target, out string userName, out string password)
        {
            // Slots 1 and 2 receive the stored user name and password.
            object[] args = { target, null, null };
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            userName = args?.ElementAtOrDefault(1) as string;
            password = args?.ElementAtOrDefault(2) as string;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiRemoveFirewallSetting.
        /// </summary>
        /// <param name="path">
        /// path
        /// </param>
        /// <param name="name">
        /// name
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiRemoveFirewallSetting(string path, string name)
        {
            object[] args = { path, name };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiSetDefaultPrinter.
        /// </summary>
        /// <param name="setPrinterName">
        /// setPrinterName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiSetDefaultPrinter(string setPrinterName)
        {
            object[] args = { setPrinterName };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiSetRegMultiString.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <param name="entry">
        /// entry
        /// </param>
        /// <param name="setString">
        /// setString
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiSetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, string[] setString)
        {
            object[] args = { cnwwapiKey, subKey, entry, setString };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiSetRegValue.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <param name="entry">
        /// entry
        /// </param>
        /// <param name="setValue">
        /// setValue
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiSetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, T setValue) where T : IComparable
        {
            // The generic overload is used so that the handler can bind to the generic
            // CnwwapiSetRegValue<T> for this T.
            object[] args = { cnwwapiKey, subKey, entry, setValue };
            return this.ExecuteWrapperAPI<bool, T>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiSHDeleteValue.
        /// </summary>
        /// <param name="cnwwapiKey">
        /// cnwwapiKey
        /// </param>
        /// <param name="subKey">
        /// subKey
        /// </param>
        /// <param name="value">
        /// value
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiSHDeleteValue(CnwwapiHkeyFlag cnwwapiKey,string subKey,string value)
        {
            object[] args = { cnwwapiKey, subKey, value };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiShowUIInputProxy.
        /// </summary>
        /// <param name="hWnd">
        /// hWnd
        /// </param>
        /// <param name="caption">
        /// caption
        /// </param>
        /// <param name="message">
        /// message
        /// </param>
        /// <param name="userName">
        /// userName
        /// </param>
        /// <param name="password">
        /// password
        /// </param>
        /// <param name="isSave">
        /// isSave
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiShowUIInputProxy(IntPtr hWnd, string caption, string message, out string userName, out string password, ref bool isSave)
        {
            // isSave is sent in slot 5 as input and read back from the same slot after the call.
            object[] args = { hWnd, caption, message, null, null, isSave };
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            userName = args?.ElementAtOrDefault(3) as string;
            password = args?.ElementAtOrDefault(4) as string;
            // If the slot does not hold a bool afterwards, isSave becomes false. The caller's
            // original value is not kept.
            isSave = (args?.ElementAtOrDefault(5) as bool?) ?? false;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiTestPrint.
        /// </summary>
        /// <param name="printerName">
        /// printerName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiTestPrint(string printerName)
        {
            object[] args = { printerName };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiWriteProxy.
        /// </summary>
        /// <param name="target">
        /// target
        /// </param>
        /// <param name="userName">
        /// userName
        /// </param>
        /// <param name="password">
        /// password
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiWriteProxy(string target, string userName, string password)
        {
            object[] args = { target, userName, password };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CreateInternetShortcut.
        /// </summary>
        /// <param name="fullPath">
        /// fullPath
        /// </param>
        /// <param name="url">
        /// url
        /// </param>
        public void CreateInternetShortcut(string fullPath, string url)
        {
            object[] args = { fullPath, url };
            // Any result is discarded. Failures are visible only if the handler throws.
            this.ExecuteWrapperAPI(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CreateDirectory.
        /// </summary>
        /// <param name="folderPath">
        /// folderPath
        /// </param>
        public void CreateDirectory(string folderPath)
        {
            object[] args = { folderPath };
            this.ExecuteWrapperAPI(ref args);
        }
      
        /// <summary>
        /// SetupHelperWrappers the CnwwapiIsInternetEnabled.
        /// </summary>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiIsInternetEnabled()
        {
            object[] args = null;
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiIsDeniedLocationService.
        /// </summary>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiIsDeniedLocationService()
        {
            object[] args = null;
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwwapiIsDeniedLocationServiceForOtherProcess.
        /// </summary>
        /// <returns>
        /// result
        /// </returns>
        public bool CnwwapiIsDeniedLocationServiceForOtherProcess()
        {
            object[] args = null;
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the ApSearchExecuteWithParams.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="ssid">
        /// ssid
        /// </param>
        /// <param name="bSsid">
        /// bSsid
        /// </param>
        /// <param name="channel">
        /// channel
        /// </param>
        /// <param name="supportFrequencyBand">
        /// supportFrequencyBand
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError ApSearchExecuteWithParams(string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            object[] args = { ipAddressStr, macAddressStr, ssid, bSsid, channel, supportFrequencyBand, nicIndex };
          
            // A null result is mapped to CNWIDSS_ERROR_EXTERNAL.
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>   
        /// ApSearchExecuteWithParamsByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="ssid">
        /// ssid
        /// </param>
        /// <param name="bSsid">
        /// bSsid
        /// </param>
        /// <param name="channel">
        /// channel
        /// </param>
        /// <param name="supportFrequencyBand">
        /// supportFrequencyBand
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError ApSearchExecuteWithParamsByIpv6(string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            object[] args = { ipAddressStr, macAddressStr, ssid, bSsid, channel, supportFrequencyBand, nicIndex };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the ConnectCLS.
        /// </summary>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="ssid">
        /// ssid
        /// </param>
        /// <param name="bssid">
        /// bssid
        /// </param>
        /// <param name="oIpAddress">
        /// oIpAddress
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError ConnectCLS(int nicIndex, string ssid, string bssid, out string oIpAddress)
        {
            // Slot 3 receives the IP address obtained after connecting.
            object[] args = { nicIndex, ssid, bssid, null };
            var result = this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oIpAddress = args?.ElementAtOrDefault(3) as string;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the ConnectCLSWithoutDhcpChange
        /// </summary>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="ssid">
        /// ssid
        /// </param>
        /// <param name="bssid">
        /// bssid
        /// </param>
        /// <param name="oIpAddress">
        /// oIpAddress
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError ConnectCLSWithoutDhcpChange(int nicIndex, string ssid, string bssid, out string oIpAddress)
        {
            object[] args = { nicIndex, ssid, bssid, null };
            var result = this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oIpAddress = args?.ElementAtOrDefault(3) as string;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the DisConnectCLS.
        /// </summary>
        /// <param name="clsConnectInfo">
        /// clsConnectInfo
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError DisConnectCLS(ICnwidssSetupClsConnectInfo clsConnectInfo)
        {
            object[] args = { clsConnectInfo };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the DisConnectCLSWithoutDhcpChange
        /// </summary>
        /// <param name="clsConnectInfo">
        /// clsConnectInfo
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError DisConnectCLSWithoutDhcpChange(ICnwidssSetupClsConnectInfo clsConnectInfo)
        {
            object[] args = { clsConnectInfo };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the EnumApInfo.
        /// </summary>
        /// <param name="oCnwidssInfoList">
        /// oCnwidssInfoList
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public int EnumApInfo(out List<ICnwidssSetupApInfo> oCnwidssInfoList)
        {
            object[] args = new object[1];
            // Int-returning CNWIDSS calls map a null result to the integer value of
            // CNWIDSS_ERROR_EXTERNAL. Callers can therefore compare the result against that enum
            // value.
            var result = this.ExecuteWrapperAPI<int?>(ref args) ?? (int)CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oCnwidssInfoList = args?.ElementAtOrDefault(0) as List<ICnwidssSetupApInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the EnumNicInfo.
        /// </summary>
        /// <param name="oCnwidssInfoList">
        /// oCnwidssInfoList
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public int EnumNicInfo(out List<ICnwidssSetupNicInfo> oCnwidssInfoList)
        {
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<int?>(ref args) ?? (int)CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oCnwidssInfoList = args?.ElementAtOrDefault(0) as List<ICnwidssSetupNicInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the EnumProfileInfo.
        /// </summary>
        /// <param name="oCnwidssInfoList">
        /// oCnwidssInfoList
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public int EnumProfileInfo(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<int?>(ref args) ?? (int)CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oCnwidssInfoList = args?.ElementAtOrDefault(0) as List<ICnwidssSetupProfileInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the EnumProfileInfoForAdminOnly.
        /// </summary>
        /// <param name="oCnwidssInfoList">
        /// oCnwidssInfoList
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            object[] args = new object[1];
            // Unlike the other Enum calls, this one returns bool. A missing result becomes false.
            var result = this.ExecuteWrapperAPI<bool>(ref args);
            oCnwidssInfoList = args?.ElementAtOrDefault(0) as List<ICnwidssSetupProfileInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the EnumProfileInfoWithoutPassword.
        /// </summary>
        /// <param name="oCnwidssInfoList">
        /// oCnwidssInfoList
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public int EnumProfileInfoWithoutPassword(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            object[] args = new object[1];
            var result = this.ExecuteWrapperAPI<int?>(ref args) ?? (int)CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oCnwidssInfoList = args?.ElementAtOrDefault(0) as List<ICnwidssSetupProfileInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the ExecuteCablelessSetup.
        /// </summary>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="ssid">
        /// ssid
        /// </param>
        /// <param name="bssid">
        /// bssid
        /// </param>
        /// <param name="type">
        /// type
        /// </param>
        /// <param name="cnwidssInfraInfo">
        /// cnwidssInfraInfo
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError ExecuteCablelessSetup(int nicIndex, string ssid, string bssid, CnwidssCablelessSetupConnectType type, ICnwidssSetupInfraInfo cnwidssInfraInfo)
        {
            object[] args = { nicIndex, ssid, bssid, type, cnwidssInfraInfo };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }       

        /// <summary>
        /// SetupHelperWrappers the GetApSearchInfoList.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="count">
        /// count
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="apSearchResultInfoList">
        /// apSearchResultInfoList
        /// </param>
        /// <returns>
        /// result 
        /// </returns>
        public CnwidssError GetApSearchInfoList(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            // Slot 4 receives the search results.
            object[] args = { ipAddressStr, macAddressStr, count, nicIndex, null };
            var result = this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            apSearchResultInfoList = args?.ElementAtOrDefault(4) as List<ICnwidssSetupApSearchResultInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the GetApSearchInfoListByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="count">
        /// count
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="apSearchResultInfoList">
        /// apSearchResultInfoList
        /// </param>
        /// <returns>
        /// result 
        /// </returns>
        public CnwidssError GetApSearchInfoListByIpv6(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            object[] args = { ipAddressStr, macAddressStr, count, nicIndex, null };
            var result = this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            apSearchResultInfoList = args?.ElementAtOrDefault(4) as List<ICnwidssSetupApSearchResultInfo>;
            return result;
        }
      
        /// <summary>
        /// SetupHelperWrappers the GetInfo.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="oInfo">
        /// oInfo
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class
        {
            // Explicit argTypes are needed because GetInfo has two overloads, with 3 and 4
            // parameters. typeof(T) occupies the out slot's position.
            object[] args = { ipAddressStr, macAddressStr, null };
            Type[] argTypes = { typeof(string), typeof(string), typeof(T) };
            var result = this.ExecuteWrapperAPI<CnwidssError?, T>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            // The out value is null when the slot is not a T.
            oInfo = args?.ElementAtOrDefault(2) as T;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the GetInfo.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="oInfo">
        /// oInfo
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            // The four-parameter overload. nicIndex is typed as uint so that it matches the
            // interface signature.
            object[] args = { ipAddressStr, macAddressStr, nicIndex, null };
            Type[] argTypes = { typeof(string), typeof(string), typeof(uint), typeof(T) };
            var result = this.ExecuteWrapperAPI<CnwidssError?, T>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oInfo = args?.ElementAtOrDefault(3) as T;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the GetInfoByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="oInfo">
        /// oInfo
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class
        {
            // Explicit argTypes are needed because GetInfoByIpv6 is overloaded.
            object[] args = { ipAddressStr, macAddressStr, null };
            Type[] argTypes = { typeof(string), typeof(string), typeof(T) };
            var result = this.ExecuteWrapperAPI<CnwidssError?, T>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oInfo = args?.ElementAtOrDefault(2) as T;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the GetInfoByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <param name="oInfo">
        /// oInfo
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            // The four-parameter overload of GetInfoByIpv6.
            object[] args = { ipAddressStr, macAddressStr, nicIndex, null };
            Type[] argTypes = { typeof(string), typeof(string), typeof(uint), typeof(T) };
            var result = this.ExecuteWrapperAPI<CnwidssError?, T>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
            oInfo = args?.ElementAtOrDefault(3) as T;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the GetSetupVersion.
        /// </summary>
        /// <param name="model">
        /// model
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public int GetSetupVersion(string model)
        {
            object[] args = { model };
            // This is a non-nullable int. If the handler yields no result, the value is whatever
            // the handler returns as its default, and no error code is substituted.
            return this.ExecuteWrapperAPI<int>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the OptSetting.
        /// </summary>
        /// <param name="settingFlags">
        /// settingFlags
        /// </param>
        /// <param name="settingInfo">
        /// settingInfo
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError OptSetting(CnwidssSettingFlag settingFlags, uint settingInfo)
        {
            object[] args = { settingFlags, settingInfo };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }
      
        /// <summary>
        /// SetupHelperWrappers the Ping.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public int Ping(string ipAddressStr)
        {
            object[] args = { ipAddressStr };
            return this.ExecuteWrapperAPI<int?>(ref args) ?? (int)CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the SaveConnectInfo.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="serialNumberStr">
        /// serialNumberStr
        /// </param>
        /// <param name="modelName">
        /// modelName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName)
        {
            object[] args = { ipAddressStr, macAddressStr, serialNumberStr, modelName };
            // argTypes tell apart the four- and five-parameter SaveConnectInfo overloads.
            Type[] argTypes = { typeof(string), typeof(string), typeof(string), typeof(string) };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the SaveConnectInfo.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="serialNumberStr">
        /// serialNumberStr
        /// </param>
        /// <param name="modelName">
        /// modelName
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex)
        {
            object[] args = { ipAddressStr, macAddressStr, serialNumberStr, modelName, nicIndex };
            // The five-parameter form. nicIndex must be typed as uint in order to match.
            Type[] argTypes = { typeof(string), typeof(string), typeof(string), typeof(string), typeof(uint) };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the SaveConnectInfoByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="serialNumberStr">
        /// serialNumberStr
        /// </param>
        /// <param name="modelName">
        /// modelName
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName)
        {
            object[] args = { ipAddressStr, macAddressStr, serialNumberStr, modelName };
            // argTypes tell apart the two SaveConnectInfoByIpv6 overloads.
            Type[] argTypes = { typeof(string), typeof(string), typeof(string), typeof(string) };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the SaveConnectInfoByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="serialNumberStr">
        /// serialNumberStr
        /// </param>
        /// <param name="modelName">
        /// modelName
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex)
        {
            object[] args = { ipAddressStr, macAddressStr, serialNumberStr, modelName, nicIndex };
            Type[] argTypes = { typeof(string), typeof(string), typeof(string), typeof(string), typeof(uint) };
            return this.ExecuteWrapperAPI<CnwidssError?>(ref args, argTypes) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the ScanAps.
        /// </summary>
        /// <param name="timeout">
        /// timeout
        /// </param>
        /// <param name="pollingWaitTime">
        /// pollingWaitTime
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool ScanAps(uint timeout, uint pollingWaitTime)
        {
            object[] args = { timeout, pollingWaitTime };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the SetInfo.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="currentConnectMode">
        /// currentConnectMode
        /// </param>
        /// <param name="iCnwidssInfo">
        /// iCnwidssInfo
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError SetInfo<T>(string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            object[] args = { ipAddressStr, macAddressStr, currentConnectMode, iCnwidssInfo, nicIndex };
            // Uses name-only lookup. SetInfo has a single overload.
            return this.ExecuteWrapperAPI<CnwidssError?, T>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the SetInfoByIpv6.
        /// </summary>
        /// <param name="ipAddressStr">
        /// ipAddressStr
        /// </param>
        /// <param name="macAddressStr">
        /// macAddressStr
        /// </param>
        /// <param name="currentConnectMode">
        /// currentConnectMode
        /// </param>
        /// <param name="iCnwidssInfo">
        /// iCnwidssInfo
        /// </param>
        /// <param name="nicIndex">
        /// nicIndex
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        public CnwidssError SetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            object[] args = { ipAddressStr, macAddressStr, currentConnectMode, iCnwidssInfo, nicIndex };
            return this.ExecuteWrapperAPI<CnwidssError?, T>(ref args) ?? CnwidssError.CNWIDSS_ERROR_EXTERNAL;
        }

        /// <summary>
        /// SetupHelperWrappers the LoadLibraryCnwiimm.
        /// </summary>
        /// <param name="cnwiimmLibPath">
        /// cnwiimmLibPath
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public bool LoadLibraryCnwiimm(string cnwiimmLibPath)
        {
            object[] args = { cnwiimmLibPath };
            return this.ExecuteWrapperAPI<bool>(ref args);
        }

        /// <summary>
        /// Free the Cnwiimm library.
        /// </summary>
        public void FreeLibraryCnwiimm()
        {
            object[] args = null;
            // No arguments, and any result is discarded.
            this.ExecuteWrapperAPI(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmCreateInstance.
        /// </summary>
        /// <param name="drvExePath">
        /// drvExePath
        /// </param>
        /// <param name="model">
        /// model
        /// </param>
        /// <param name="sendInfoAgree">
        /// sendInfoAgree
        /// </param>
        /// <param name="sendGAInfoAgree">
        /// sendGAInfoAgree
        /// </param>
        /// <param name="langId">
        /// langId
        /// </param>
        /// <returns>
        /// Instance handle
        /// </returns>
        public nint CreateInstance(string drvExePath, string model, bool sendInfoAgree, bool sendGAInfoAgree, uint langId)
        {
            object[] args = { drvExePath, model, sendInfoAgree, sendGAInfoAgree, langId };
            // The returned handle is the token that every later Cnwiimm call takes. It should be
            // passed to DestroyInstance when finished.
            return this.ExecuteWrapperAPI<nint>(ref args);
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmDestroyInstance.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        public void DestroyInstance(nint instance)
        {
            object[] args = { instance };
            this.ExecuteWrapperAPI(ref args);
        }
        
        /// <summary>
        /// SetupHelperWrappers the CnwiimmSetModeType.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <param name="type">
        /// Mode type
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode SetModeType(nint instance, CnwiimmModeType type)
        {
            object[] args = { instance, type };
            // A null result from the CNWIIMM calls is mapped to CNWIIMM_ERROR_INNER_MOST.
            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmInstallDriver.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode InstallDriver(nint instance)
        {
            object[] args = { instance };

            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmInstallDriverAndCheckPortType.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <param name="ipAddressStr">
        /// IP address
        /// </param>
        /// <param name="hostName">
        /// Host name
        /// </param>
        /// <param name="macAddressStr">
        /// MAC address
        /// </param>
        /// <param name="type">
        /// Port type
        /// </param>
        /// <param name="unBlockFirewall">
        /// Unblock the firewall falg.
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode InstallDriverAndCheckPortType(nint instance, string ipAddressStr, string hostName, string macAddressStr, CnwiimmPortType type, bool unBlockFirewall)
        {
            object[] args = { instance, ipAddressStr, hostName, macAddressStr, type, unBlockFirewall };

            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmCreateNetworkPort.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <param name="ipAddressStr">
        /// IP address
        /// </param>
        /// <param name="hostName">
        /// Host name
        /// </param>
        /// <param name="macAddressStr">
        /// MAC address
        /// </param>
        /// <param name="type">
        /// Port type
        /// </param>
        /// <param name="unBlockFirewall">
        /// Unblock the firewall flag.
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode CreateNetworkPort(nint instance, string ipAddressStr, string hostName, string macAddressStr, CnwiimmPortType type, bool unBlockFirewall)
        {
            object[] args = { instance, ipAddressStr, hostName, macAddressStr, type, unBlockFirewall };

            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmExecuteAfterInstallAndCreatePort.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <param name="connected">
        /// Connected flag
        /// </param>
        /// <param name="printerInfoList">
        /// Printer info list
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode ExecuteAfterInstallAndCreatePort(nint instance, bool connected, out List<ICnwiimmPrinterQueueInfo> printerInfoList)
        {
            object[] args = { instance, connected, null };
            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            printerInfoList = args?.ElementAtOrDefault(2) as List<ICnwiimmPrinterQueueInfo>;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmCancel.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode Cancel(nint instance)
        {
            object[] args = { instance };

            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmGetRebootInfo.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <param name="needReboot">
        /// Need reboot flag
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode GetRebootInfo(nint instance, out bool needReboot)
        {
            // Set before the call so that needReboot is false whenever slot 1 cannot be read.
            needReboot = false;
            object[] args = { instance, null };

            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;

            try
            {
                // The cast throws if slot 1 is null or not a bool. The exception is caught and
                // only its message is logged.
                needReboot = (bool)args[1];
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// SetupHelperWrappers the CnwiimmGetPlugAndPlayType.
        /// </summary>
        /// <param name="instance">
        /// Instance handle
        /// </param>
        /// <param name="pnpType">
        /// Plug 'n' Play type
        /// </param>
        /// <returns>
        /// Error code
        /// </returns>
        public CnwiimmErrorCode GetPlugAndPlayType(nint instance, out CnwiimmPlugAndPlayType pnpType)
        {
            object[] args = { instance, null };

            var result = this.ExecuteWrapperAPI<CnwiimmErrorCode?>(ref args) ?? CnwiimmErrorCode.CNWIIMM_ERROR_INNER_MOST;
            // This cast throws if slot 1 is of another type. If slot 1 is null or args came back
            // null, pnpType is left at its default value.
            pnpType = args?.ElementAtOrDefault(1) == null ? default : (CnwiimmPlugAndPlayType)args[1];
            return result;
        }

        /// <summary>
        /// Executes wrappe api.
        /// </summary>
        /// <param name="args">
        /// args
        /// </param>
        /// <param name="argTypes">
        /// argTypes
        /// </param>
        /// <param name="apiName">
        /// apiName
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        private T ExecuteWrapperAPI<T>(ref object[] args, Type[] argTypes, [System.Runtime.CompilerServices.CallerMemberName] string apiName = null)
        {
            // The wrapper name is the first interface this class implements that declares a method
            // named after the caller with exactly these parameter types. The types are passed so
            // that overloads such as the two GetInfo and SaveConnectInfo forms resolve to one
            // method instead of throwing on an ambiguous match. If no interface matches,
            // wrapperName is null and that null is passed on to the handler.
            var wrapperName = this.GetType().GetInterfaces().FirstOrDefault(i => i.GetMethod(apiName ?? string.Empty, argTypes) != null)?.Name;
            var isTargetAPI = this.setupHelperCommHandler?.IsTargetAPI(apiName);
            // A null result means no comm handler was supplied, so the call falls through to the
            // local handler. Only an explicit true sends it to the helper process.
            if (isTargetAPI.HasValue && isTargetAPI.Value)
            {
                return this.setupHelperCommHandler.ExecuteAPI<T>(wrapperName, apiName, argTypes, ref args);
            }

            return this.setupHelperHandler.ExecuteAPI<T>(wrapperName, apiName, argTypes, ref args);
        }

        /// <summary>
        /// Executes wrappe api.
        /// </summary>
        /// <param name="args">
        /// args
        /// </param>
        /// <param name="apiName">
        /// apiName
        /// </param>
        /// <typeparam name="T">
        /// TValue
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        private T ExecuteWrapperAPI<T>(ref object[] args, [System.Runtime.CompilerServices.CallerMemberName] string apiName = null)
        {
           // GetMethod by name alone throws AmbiguousMatchException when an interface declares
           // more than one overload with this name. Callers that have overloads must use the form
           // that takes argTypes.
           var wrapperName = this.GetType().GetInterfaces().FirstOrDefault(i => i.GetMethod(apiName ?? string.Empty) != null)?.Name;
           var isTargetAPI = this.setupHelperCommHandler?.IsTargetAPI(apiName);
            if (isTargetAPI.HasValue && isTargetAPI.Value)
            {
                return this.setupHelperCommHandler.ExecuteAPI<T>(wrapperName, apiName, ref args);
            }

            return this.setupHelperHandler.ExecuteAPI<T>(wrapperName, apiName, ref args);           
        }

        /// <summary>
        /// Executes wrappe api.
        /// </summary>
        /// <param name="args">
        /// args
        /// </param>
        /// <param name="argTypes">
        /// argTypes
        /// </param>
        /// <param name="apiName">
        /// apiName
        /// </param>
        /// <typeparam name="T1">
        /// TValue
        /// </typeparam>
        /// <typeparam name="T2">
        /// TValue2
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        private T1 ExecuteWrapperAPI<T1,T2>(ref object[] args, Type[] argTypes, [System.Runtime.CompilerServices.CallerMemberName] string apiName = null)
        {
            // Generic interface methods cannot be looked up by GetMethod with closed argument
            // types, so this matches by name, by being an open generic method and by parameter
            // count instead. argTypes must not be null here, because its Length is read.
            var wrapperName = GetType().GetInterfaces().FirstOrDefault(
                    i => i.GetMethods().FirstOrDefault(m => m.Name == apiName &&
                                                            m.IsGenericMethod &&
                                                            m.ContainsGenericParameters &&
                                                            m.GetParameters().Length == argTypes.Length) != null)?.Name;
            var isTargetAPI = this.setupHelperCommHandler?.IsTargetAPI(apiName);
            if (isTargetAPI.HasValue && isTargetAPI.Value)
            {
                return this.setupHelperCommHandler.ExecuteAPI<T1,T2>(wrapperName, apiName, argTypes, ref args);
            }

            return this.setupHelperHandler.ExecuteAPI<T1,T2>(wrapperName, apiName, argTypes, ref args);
        }

        /// <summary>
        /// Executes wrappe api.
        /// </summary>
        /// <param name="args">
        /// args
        /// </param>
        /// <param name="apiName">
        /// apiName
        /// </param>
        /// <typeparam name="T1">
        /// TValue
        /// </typeparam>
        /// <typeparam name="T2">
        /// TValue2
        /// </typeparam>
        /// <returns>
        /// result
        /// </returns>
        private T1 ExecuteWrapperAPI<T1,T2>(ref object[] args, [System.Runtime.CompilerServices.CallerMemberName] string apiName = null)
        {
            // Name-only lookup. It serves the generic registry calls and SetInfo, which each have
            // a single overload per name.
            var wrapperName = this.GetType().GetInterfaces().FirstOrDefault(i => i.GetMethod(apiName ?? string.Empty) != null)?.Name;
            var isTargetAPI = this.setupHelperCommHandler?.IsTargetAPI(apiName);
            if (isTargetAPI.HasValue && isTargetAPI.Value)
            {
                return this.setupHelperCommHandler.ExecuteAPI<T1,T2>(wrapperName, apiName, ref args);
            }

            return this.setupHelperHandler.ExecuteAPI<T1,T2>(wrapperName, apiName, ref args);
        }

        /// <summary>
        /// Executes wrapper api.
        /// </summary>
        /// <param name="args">
        /// args
        /// </param>
        /// <param name="apiName">
        /// apiName
        /// </param>
        private void ExecuteWrapperAPI(ref object[] args, [System.Runtime.CompilerServices.CallerMemberName] string apiName = null)
        {
            // Reuses the object-returning path and discards the result, so void APIs route the
            // same way as the others. apiName is passed explicitly so that it stays the public
            // caller's name and is not replaced by this method's own name.
            this.ExecuteWrapperAPI<object>(ref args, apiName);
        }
    }
}
