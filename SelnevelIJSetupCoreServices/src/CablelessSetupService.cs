#region Using Directives
//-------------------------------------------------------------------------*/
using System.Linq;
using Selnevel.IJ.Common.Utility;
using System;
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Properties;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.CoreHandlers;
#endregion

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// CablelessSetupService
    /// </summary>
    /// <seealso cref="Selnevel.IJ.Common.Core.ModelBase.ServiceBase" />
    /// <seealso cref="Selnevel.IJ.Setup.Core.IServices.ICablelessSetupService" />
    public class CablelessSetupService : Common.Core.ModelBase.ServiceBase, ICablelessSetupService
    {
        /// <summary>
        /// The Auth Unknown
        /// </summary>
        private const int AUTH_UNKNOWN = -1;

        /// <summary>
        /// The Auth None
        /// </summary>
        private const int AUTH_NONE = 3;

        /// <summary>
        /// The Auth Wpa2Mix Psk
        /// </summary>
        private const int AUTH_WPA2MIX_PSK = 11;

        /// <summary>
        /// The Auth Wpa3 Sae
        /// </summary>
        private const int AUTH_WPA3_SAE = 15;

        /// <summary>
        /// The Auth Wpa2/Wpa3Mix Psk
        /// </summary>
        private const int AUTH_WPA2_WPA3MIX_PSK = 17;

        /// <summary>
        /// The Dot11 Mode Infra
        /// </summary>
        private static readonly int DOT11MODE_INFRA = 4;

        /// <summary>
        /// The set Dhcp Parameter ON
        /// </summary>
        private static readonly int DHCP_ON = 1;

        /// <summary>
        /// The set Ipv6 Parameter ON
        /// </summary>
        private static readonly int IPV6_ON = 1;

        /// <summary>
        /// CnwIdSS WPA2 pass values Size
        /// </summary>
        private const int CNWIDSS_WPA2_PASS_SIZE = 65;

        /// <summary>
        /// CnwIdSS WPA3 pass values Size
        /// </summary>
        private const int CNWIDSS_WPA3_PASS_SIZE = 256;

        /// <summary>
        /// CnwIdIf Wrapper
        /// </summary>
        private readonly ICnwidifWrapper cnwidifWrapper;

        /// <summary>
        /// CnwIdSS Wrapper
        /// </summary>
        private readonly ICnwidssWrapper cnwidssWrapper;

        /// <summary>
        /// CnwWAPI Wrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// CnwIdCs Wrapper
        /// </summary>
        private readonly ICnwidcsWrapper cnwidcsWrapper;

        /// <summary>
        /// The frequency of printer
        /// </summary>
        private SupportFrequencyBand frequencyOfPrinter = SupportFrequencyBand.Unknown;

        /// <summary>
        /// Gets IsGetSuccessfulPW for UsageSendingInformation
        /// </summary>
        public IUsageInfo IsGetSuccessfulPW { get; } = new UsageInfo("IsGetSuccessfulPW");

        /// <summary>
        /// Gets PrinterType for UsageSendingInformation
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "IJ", Justification = "IJ is product name")]
        public IUsageInfo PrinterType { get; } = new UsageInfo("PrinterType");

        /// <summary>
        /// The WPA3 PasswordLength Min
        /// </summary>
        private int wpa3PasswordLengthMin = CoreConstants.WPA3PasswordLengthMinDefault;

        /// <summary>
        /// The WPA3 PasswordLength Max
        /// </summary>
        private int wpa3PasswordLengthMax = CoreConstants.WPA3PasswordLengthMaxDefault;

        /// <summary>
        /// Initializes a new instance of the <see cref="CablelessSetupService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">The list of dll wrapper.</param>
        public CablelessSetupService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Auto Logger
            this.cnwidifWrapper =
                LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwidifWrapper) as
                    ICnwidifWrapper);

            this.cnwidssWrapper =
                LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as
                    ICnwidssWrapper);

            this.cnwwapiWrapper =
                LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as
                    ICnwwapiWrapper);

            this.cnwidcsWrapper =
                LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwidcsWrapper) as
                    ICnwidcsWrapper);
        }

        #region Properties

        /// <summary>
        /// Gets or sets TargetClsPrinter.
        /// This is not null by after calling register Cls printer..
        /// </summary>
        /// <value>
        /// The target Cls link printer.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "CLS is printertype name")]
        public IClsPrinter TargetClsPrinter { get; set; }

        /// <summary>
        /// Gets or sets the search cls list callback action.
        /// </summary>
        /// <value>The search cls list callback action.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "CLS is printertype name")]
        public Action<IPrinter> SearchClsCallBackAction { get; set; }

        /// <summary>
        /// Gets or sets the get nic info call back action.
        /// </summary>
        /// <value>The get nic info call back action.</value>
        public Action<INic> GetNicInfoCallBackAction { get; set; }

        /// <summary>
        /// Gets or sets the search AP list callback action.
        /// </summary>
        /// <value>The search cls list callback action.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Ap", Justification = "Ap is project name")]
        public Action<IAccessPoint> SearchApCallBackAction { get; set; }

        /// <summary>
        /// Gets or sets the search AP list callback action.
        /// </summary>
        /// <value>The search cls list callback action.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Ap", Justification = "Ap is project name")]
        public Action<IAccessPoint> SearchApByPrinterCallBackAction { get; set; }

        /// <summary>
        /// Gets the frequency of printer.
        /// </summary>
        /// <value>The frequency of printer.</value>
        public SupportFrequencyBand FrequencyOfPrinter
        {
            get
            {
                // The band is cached only once it is known. While it is still Unknown, every read
                // asks the printer again, so a timed-out query is retried on the next read.
                if ((this.frequencyOfPrinter == SupportFrequencyBand.Unknown) && (this.cnwidssWrapper != null))
                {
                    if (
                        this.cnwidssWrapper.GetInfo(
                            this.TargetClsPrinter.IPv4AddressStr,
                            this.TargetClsPrinter.MacAddress,
                            (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                            out ICnwidssSetupProtocolInfo protocolInfo) == CnwidssError.Cnwidss_E_OK)
                    {
                        // if timeout, getinfo return invalid value.
                        if (Enum.IsDefined(
                            typeof(SupportFrequencyBand),
                            (int)protocolInfo.Dot11InfraSupportFrequencyBand))
                        {
                            this.frequencyOfPrinter = (SupportFrequencyBand)protocolInfo
                                .Dot11InfraSupportFrequencyBand;
                        }
                    }
                }
                
                return this.frequencyOfPrinter;
            }
        }

        /// <summary>
        /// Gets or sets AP Connected Before Cls.
        /// </summary>
        /// <value>The Access Point connected before Cls.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public IAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// Gets or sets AP matched with PC connected.
        /// </summary>
        /// <value>The Access Point matched with currently connected network.</value>
        public IAccessPoint ApMatchedWithPcConnected { get; set; }

        /// <summary>
        /// Gets or sets AP selected for Cls.
        /// </summary>
        /// <value>The Access Point selected for Cls.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public IAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// Gets the TargetClsAp.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public IAccessPoint TargetClsAp =>
            this.ApSelectedForCls ??
            this.ApConnectedBeforeCls;

        /// <summary>
        /// Gets InitialSetup State(this value will be null, when CLS connection is failed).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool? IsInitSetupStateViaCLSConnection { get; private set; }

        /// <summary>
        /// Gets or sets a Flag set at PrinterType confirmation screen whether need to reboot CLS Printer.
        /// </summary>
        /// <value>
        /// The is need reboot Cls Printer.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool? IsNeedRebootClsPrinter { get; set; }

        /// <summary>
        /// Gets whether the printer supports the authentication of the host SSID reserved by Reserve InfraInfo.
        /// This value is null when Reserve InfraInfo has not succeeded or failed by unsupported authentication.
        /// </summary>
        /// <value>
        /// <c>true</c> if the authentication is supported; otherwise, <c>false</c>.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool? IsPrinterSupportAuthOfHostSsidByReserveInfraInfo { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether BSSID Compare is needed
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "BSSID", Justification = "BSSID is project name")]
        public bool IsBSSIDCompareNeeded { get; set; }

        /// <summary>
        /// Get or set nic information for cls
        /// </summary>
        private INic ExecuteClsNic { get; set; }

        /// <summary>
        /// Gets or sets the whether is supported to reserve Infra Setting Info
        /// </summary>
        private bool? IsSupportReserveInfraInfo { get; set; }

        /// <summary>
        /// Check whether to have performed Reserve InfraInfo with Host Ssid on Printer
        /// and Printer is supported auth of Host Ssid by Reserve InfraInfo
        /// </summary>
        private bool IsReserveInfraInfoFinishByHostSsid => this.IsPrinterSupportAuthOfHostSsidByReserveInfraInfo == true;

        #endregion

        /// <summary>
        /// Register Executing Cls nicinfo , AccessPoint information
        /// </summary>
        /// <param name="executeClsNic">nic confirmed on confirmtype page.</param>
        /// <param name="apConnectedBeforeCls">apConnected before Cls.</param>
        /// <param name="clsPrinter">Cls printer corresponding printertype page.</param>
        /// <returns>
        /// Result whether executing cls nicinfo , AccessPoint information is succeeded
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool InitializeCls(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // State is cleared before the argument check, so a failed call also leaves the service
            // with nothing registered.
            this.ResetCLSProcessParam();
            if (executeClsNic == null)
            {
                CrossModelHandler.TraceLog("executeClsNic is null");
                return false;
            }

            this.ExecuteClsNic = executeClsNic;
            this.ApConnectedBeforeCls = apConnectedBeforeCls;
            this.TargetClsPrinter = clsPrinter;

            return true;
        }

        /// <summary>
        /// Process searching for Wireless Cls printer and Access point.
        /// </summary>
        /// <returns>
        /// Flag whether detecting a wireless Cls printer succeeding.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool SearchClsAndAps()
        {
            var nicList = this.GetAllNics();

            // Check execute flag
            if (nicList.ToList().Exists(n => (n.NicType == NicType.NicTypeWireless) && n.IsEnabled))
            {
                this.SearchAllApAndClsPrinters(nicList);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Process Get Nic information
        /// </summary>
        /// <returns>
        /// Nic result
        /// </returns>
        public IEnumerable<INic> GetAllNics()
        {
            var result = new List<INic>();
            if (this.cnwidifWrapper == null)
            {
                return result;
            }

            // If the wrapper reports no interfaces, the result is an empty list.
            this.cnwidifWrapper.GetIfInfo(out var ifInfos);
            if (ifInfos != null)
            {
                this.cnwwapiWrapper.CnwwapiGetAdaptersInfo(out var nicInfos);
                foreach (var ifInfo in ifInfos)
                {
                    var flag = false;
                    // A connection state is looked up only for non-WLAN interfaces. WLAN
                    // interfaces are always created with false.
                    if (!ifInfo.IsWlan && (nicInfos != null))
                    {
                        foreach (var nicInfo in nicInfos)
                        {
                            // The loop does not stop at the first match, so the last entry with
                            // the same index decides.
                            if (nicInfo.NicIndex == ifInfo.IfIndex)
                            {
                                flag = nicInfo.IsConnect;
                            }
                        }
                    }

                    var nic = NicFactory.CreateNic(ifInfo, flag);
                    // The callback runs before the null check, so it also receives nulls, and it
                    // must be assigned before this method is called.
                    this.GetNicInfoCallBackAction.Invoke(nic);

                    if (nic != null)
                    {
                        result.Add(nic);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Process checking mismatch of frequency
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Am", Justification = "Am is Group name")]
        public bool IsMismatchFrequency(List<IAccessPoint> apList)
        {
            if (apList == null)
            {
                CrossModelHandler.TraceLog("apList is null");
                return false;
            }

            foreach (var ap in apList)
            {
                // An AP list that is empty counts as a mismatch. Any one matching AP clears it.
                if (this.IsMatchFrequency(ap.Frequency))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Process Connecting to Wireless Cls printer.
        /// And get nicIndex and ipv4Address externally.
        /// </summary>
        /// <returns>
        /// Result whether connecting to a wireless Cls printer succeeding.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        public bool ConnectClsPrinter()
        {
            if (this.ExecuteClsNic == null ||
                this.TargetClsPrinter == null ||
                this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("Required Property is null");
                return false;
            }

            CnwidssError result;
            string ipv4Address;
            // A DHCP-enabled NIC uses the connect call that leaves its DHCP setting alone. A
            // static NIC needs the call that may change it.
            if (this.ExecuteClsNic.IsDhcpEnable)
            {
                result = this.cnwidssWrapper.ConnectCLSWithoutDhcpChange(
                    (int)this.ExecuteClsNic.NicIndex,
                    ((IAccessPoint)this.TargetClsPrinter).Ssid,
                    this.TargetClsPrinter.MacAddress,
                    out ipv4Address);
            }
            else
            {
                result = this.cnwidssWrapper.ConnectCLS(
                    (int)this.ExecuteClsNic.NicIndex,
                    ((IAccessPoint)this.TargetClsPrinter).Ssid,
                    this.TargetClsPrinter.MacAddress,
                    out ipv4Address);
                // A failed DHCP change is logged here and then returned below as a failed
                // connection.
                if (result == CnwidssError.DhcpSettingFailed_CnwIdSS)
                {
                    CrossModelHandler.TraceLog("ConnectCLS cannot be changed dhcp settings");
                }
            }

            if (result != CnwidssError.Cnwidss_E_OK)
            {
                return false;
            }

            // The printer's address is stored only after a successful connect. Later GetInfo and
            // SetInfo calls address the printer through it.
            this.TargetClsPrinter.IPv4AddressStr = ipv4Address;
            return true;
        }

        /// <summary>
        /// Process Connecting to Wireless Cls printer expect Dhcp setting change.
        /// And get nicIndex and ipv4Address externally.
        /// </summary>
        /// <returns>
        /// Result whether connecting to a wireless Cls printer succeeding.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        public bool ConnectClsPrinterAndCheckInitSetupState()
        {
            if (!this.ConnectClsPrinter())
            {
                return false;
            }

            // The connect result is true even when the state check gives null. The check's outcome
            // is kept separately.
            this.IsInitSetupStateViaCLSConnection = this.CheckInitSetupStateViaCLSConnection();
            return true;
        }

        /// <summary>
        /// Process Reserving Infra Info To Cls Printer
        /// </summary>
        /// <returns>
        /// The result whether Reserving Infra Info is Succeeded.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.GeneratedCodeAnalysis", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed by Kim. Leave it as is currently.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed by Kim.")]
        public CLSReserveResult ReserveInfraInfoToClsPrinter()
        {
            // Check if the model is supported or not
            if (!this.CheckIsSupportReserveInfraInfo())
            {
                return CLSReserveResult.Failed;
            }

            if (this.IsSupportReserveInfraInfo == false)
            {
                return CLSReserveResult.ReserveInfraInfoIsUnsupportedOnThisPrinter;
            }

            if (this.ApConnectedBeforeCls == null)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:ApConnectedBeforeCls is not existed so ReserveInfraInfo is not Executed");
                return CLSReserveResult.NotExecuted;
            }

            // Only the AP the PC used before setup is reserved here. Selecting another AP later is
            // handled when the settings are sent.
            var tempResult = this.ReserveInfraInfoToClsPrinter(
                    this.ApConnectedBeforeCls?.Ssid,
                    this.ApConnectedBeforeCls?.Authentication ?? ApPassAuthentication.Unknown);

            // A success means true and an unsupported authentication means false. Any other
            // failure leaves the state unknown (null).
            if (tempResult == CLSReserveResult.Success)
            {
                this.IsPrinterSupportAuthOfHostSsidByReserveInfraInfo = true;
            }
            else if (tempResult == CLSReserveResult.AuthUnsupported)
            {
                this.IsPrinterSupportAuthOfHostSsidByReserveInfraInfo = false;
            }
            else
            {
                this.IsPrinterSupportAuthOfHostSsidByReserveInfraInfo = null;
            }

            return tempResult;
        }

        /// <summary>
        /// Do internet access using targeting site.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        public bool IsInternetEnabled()
        {
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwwapiWrapper is null");
                return false;
            }

            return this.cnwwapiWrapper.CnwwapiIsInternetEnabled();
        }

        /// <summary>
        /// Designated Ap Search using targeting Ap information.
        /// Involving fullap search on printer.
        /// </summary>
        /// <param name="targetAp">The Ap executing designated Ap search on printer.</param>
        /// <returns>
        /// The result whether TargetCLSAPSearchWithParams is success and GetObject in TargetCLSAPSearchWithParams is success.
        /// </returns>
        public DesignatedCLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp)
        {
            if (targetAp == null)
            {
                CrossModelHandler.TraceLog("targetAp is null");
                return DesignatedCLSApSearchResult.Failed;
            }

            // If the frequency band error occurs, it shall be an error of the designated direction AP search flow and it will shift to a final error.
            if (!this.IsMatchFrequency(targetAp.Frequency))
            {
                return DesignatedCLSApSearchResult.FrequencyMismatched;
            }

            // A null result from GetApSearchResult, or any failure other than "unsupported", gives
            // Failed.
            var tempResult = this.ApSearchWithParams(targetAp);
            if (tempResult == CLSApSearchWithParamsResult.UnsupportedForTargetApSearch)
            {
                CrossModelHandler.TraceLog("Not Support DesignatedApSearch");
                return DesignatedCLSApSearchResult.UnsupportedForTargetApSearch;
            }

            CrossModelHandler.TraceLog("Support DesignatedApSearch");
            return (tempResult == CLSApSearchWithParamsResult.Success) && this.GetApSearchResult() ?
                DesignatedCLSApSearchResult.Success : DesignatedCLSApSearchResult.Failed;
        }

        /// <summary>
        /// Process Full Ap Search on printer
        /// </summary>
        /// <returns>
        /// Flag whether full ap search execting is succeeded
        /// </returns>
        public bool FullApSearch()
        {
            // SetupState is CLS.However, still do full ap search.
            // Because need to full ap search that printer has connected to the network.
            var tempResult = this.ApSearchWithParams(null);
            if (tempResult == CLSApSearchWithParamsResult.Failed)
            {
                return false;
            }

            // When the printer reports the search as unsupported, its stored results are still
            // read.
            if (tempResult == CLSApSearchWithParamsResult.UnsupportedForTargetApSearch)
            {
                CrossModelHandler.TraceLog("Not Support FullApSearch");
            }
            else
            {
                CrossModelHandler.TraceLog("Support FullApSearch");
            }

            return this.GetApSearchResult();
        }

        /// <summary>
        /// Send Infra Info(Including WPA Key etc...) of AP to Cls printer.
        /// And disconnect wireless link.
        /// After sending finished , Can't confrim Success or failed after sending.
        /// Because of Disconnection of sending.
        /// </summary>
        /// <returns>
        /// The result whether sending Info to Cls printer succeeded. 
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        public CLSProcessResult SendInfraInfoToPrinter()
        {
            // IsSupportReserveInfraInfo is null until ReserveInfraInfoToClsPrinter has queried the
            // printer. In that case the final fallthrough fails.
            if (this.IsSupportReserveInfraInfo == true)
            {
                var tempResult = this.IsNeedReserveInfraInfoJustBeforeSendSetting();
                if (tempResult == null)
                {
                    return CLSProcessResult.Failed_SetInfo;
                }

                if (tempResult == true)
                {
                    // The AP the user selected takes priority over the AP matched to the PC's
                    // network.
                    var detectedApByPrinter = this.ApSelectedForCls ?? this.ApMatchedWithPcConnected;
                    if (detectedApByPrinter == null)
                    {
                        CrossModelHandler.TraceLog("detectApByPrinter is null");
                        return CLSProcessResult.Failed_GetInfo;
                    }

                    // The reserve uses the SSID of TargetClsAp but the authentication of the
                    // detected AP.
                    var reserveInfraInfoResult = this.ReserveInfraInfoToClsPrinter(
                        this.TargetClsAp?.Ssid,
                        detectedApByPrinter?.Authentication ?? ApPassAuthentication.Unknown);
                    if (reserveInfraInfoResult != CLSReserveResult.Success)
                    {
                        return CLSProcessResult.Failed_ReserveInfraInfo;
                    }

                    return this.SendInfraInfoToPrinter<ICnwidssSetupInfraModeWithReservedInfo>(detectedApByPrinter);
                }
                else
                {
                    // The host SSID was already reserved with a supported authentication, so it is
                    // sent as is.
                    return this.SendInfraInfoToPrinter<ICnwidssSetupInfraModeWithReservedInfo>(this.ApConnectedBeforeCls);
                }
            }
            else if (this.IsSupportReserveInfraInfo == false)
            {
                var detectedApByPrinter = this.ApSelectedForCls ?? this.ApMatchedWithPcConnected;
                if (detectedApByPrinter == null)
                {
                    CrossModelHandler.TraceLog("detectApByPrinter is null");
                    return CLSProcessResult.Failed_GetInfo;
                }

                return this.SendInfraInfoToPrinter<ICnwidssSetupInfraInfo>(detectedApByPrinter);
            }

            CrossModelHandler.TraceLog("CablelessSetupService:SendInfraInfoToPrinter is failed because IsSupportReserveInfraInfo is null ");
            return CLSProcessResult.Failed_SetInfo;
        }

        /// <summary>
        /// Change Pc SSID to Selected SSID.
        /// </summary>
        /// <returns>
        /// The result whether auto changing PC SSID to SSID for CLS is succeeded.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed Kim. Don't use 'SecurityExceptionWrapper', because it will impact under line coding.")]
        public CLSChangePCSsidResult ChangePCSsidToSelectedTemporary()
        {
            if (this.ApSelectedForCls == null)
            {
                return CLSChangePCSsidResult.Connection_Failed;
            }

            // This is a temporary connection. The key comes from the stored profile first, then
            // from the entered password.
            if (!this.DisconnectAndConnectApWithDhcpAssign(
                this.ApSelectedForCls?.Ssid,
                this.GetPassword(this.ApSelectedForCls),
                true))
            {
                return CLSChangePCSsidResult.Connection_Failed;
            }

            return CLSChangePCSsidResult.Success;
        }

        /// <summary>
        /// Change Pc SSID to Selected SSID.
        /// </summary>
        /// <returns>
        /// The result whether auto changing PC SSID to SSID for CLS is succeeded.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed Kim. Don't use 'SecurityExceptionWrapper', because it will impact under line coding.")]
        public CLSReconnectPCSsidResult ChangePCSsidToSelected()
        {
            if (this.ApSelectedForCls == null)
            {
                return CLSReconnectPCSsidResult.Connection_Failed;
            }

            if (!this.DisconnectAndConnectApWithDhcpAssign(
                this.ApSelectedForCls?.Ssid,
                this.GetPassword(this.ApSelectedForCls)))
            {
                return CLSReconnectPCSsidResult.Connection_Failed;
            }

            return CLSReconnectPCSsidResult.Success;
        }

        /// <summary>
        /// Process Changing PC SSID to Connected SSID for CLS before printe setup.
        /// </summary>
        /// <returns>
        /// The result whether return Pc Ssid to Original value is succeeded.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        public bool ReturnPCSsidToOriginal()
        {
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            if (this.ExecuteClsNic == null)
            {
                CrossModelHandler.TraceLog("ExecuteClsNic is null");
                return false;
            }

            // If no AP was joined before setup, restoring means only disconnecting, and that
            // counts as success.
            if (this.ApConnectedBeforeCls == null)
            {
                this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);
                return true;
            }

            // Restoring uses only the key from the stored profile, not an entered password.
            if (!this.DisconnectAndConnectApWithDhcpAssign(
                this.ApConnectedBeforeCls?.Ssid,
                this.ApConnectedBeforeCls?.Profile?.Dot11Key))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Connect To Cls Printer.
        /// </summary>
        /// <returns>
        /// The result whether connect to Cls Printer is success.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool ConnectApToCLSPrinter()
        {
            // If the PC is already on the printer's SSID, it is not reconnected.
            if (this.ApConnectionCheck(this.TargetClsPrinter))
            {
                return true;
            }

            // No password is sent for the printer's access point. Its MAC address is passed with
            // the SSID, and the connection is temporary.
            if (!this.DisconnectAndConnectApWithDhcpAssign(((IAccessPoint)this.TargetClsPrinter)?.Ssid, null, true, ((IAccessPoint)this.TargetClsPrinter)?.MacAddress))
            {
                // On failure the PC goes back to its earlier network, or is disconnected if it had
                // none.
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disconnect CLS Connection And Reconnect Connected AP If existed
        /// </summary>
        /// <returns>The results of disconnect and reconnect</returns>
        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return CLSDisconnectResult.Failed;
            }

            CnwidssError result;
            // The disconnect call must match the one used to connect: a DHCP-enabled NIC uses the
            // call that leaves DHCP settings alone.
            if (this.ExecuteClsNic?.IsDhcpEnable == true)
            {
                result = this.cnwidssWrapper.DisConnectCLSWithoutDhcpChange(null);
            }
            else
            {
                result = this.cnwidssWrapper.DisConnectCLS(null);
                if (result == CnwidssError.DhcpSettingFailed_CnwIdSS)
                {
                    CrossModelHandler.TraceLog("DisConnectCLS cannot be reset dhcp settings");
                }
            }

            // A failed disconnect is reported only when there was an earlier AP. With none, the
            // result is Disconnected_AllNetwork either way.
            if (result != CnwidssError.Cnwidss_E_OK && this.ApConnectedBeforeCls != null)
            {
                return CLSDisconnectResult.Disconnected_CLSOnly;
            }

            return this.ApConnectedBeforeCls == null ? CLSDisconnectResult.Disconnected_AllNetwork : CLSDisconnectResult.Reconnected_AP;
        }

        /// <summary>
        /// Search Target Ap In All Nic Interface.
        /// </summary>
        /// <returns>
        /// Result whether search target AP of Infra Info is seccuessful.
        /// </returns>
        public bool SearchTargetAp(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            foreach (var nic in this.GetAllNics())
            {
                // Every NIC is scanned for the SSID, and one hit on a usable band is enough.
                this.cnwidifWrapper.GetApInfo(nic.NicIndex, accessPoint.Ssid, out var apInfos);
                if (apInfos != null)
                {
                    foreach (var apInfo in apInfos)
                    {
                        var ap = AccessPointFactory.CreateAccessPoint(apInfo, null, null, nic);
                        // A null AP passes a null frequency, which never matches.
                        if (this.IsMatchFrequency(ap?.Frequency))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Check whether AP is connected to Cls printer.(Not nc type of AP)
        /// </summary>
        /// <returns>
        /// Result whether Ap is connected.
        /// </returns>
        public bool ClsConnectionCheck()
        {
            return this.ApConnectionCheck(this.TargetClsPrinter);
        }

        /// <summary>
        /// Check CLS Printer from AP's macaddress
        /// </summary>
        /// <returns>exist or not exist CLS printer</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printer name")]
        public bool ClsExistenceCheck()
        {
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            var result = this.cnwidifWrapper.GetApInfo(this.ExecuteClsNic.NicIndex, ((IAccessPoint)this.TargetClsPrinter).Ssid, out var apInfos);

            // The scan results are used only when the call reports a positive count.
            if (apInfos != null && result > 0)
            {
                foreach (var apInfo in apInfos)
                {
                    var ap = AccessPointFactory.CreateAccessPoint(apInfo, null, null, this.ExecuteClsNic);
                    // Access points can share the printer's SSID, so only a matching MAC address
                    // confirms the printer.
                    if (ap.MacAddress == this.TargetClsPrinter.MacAddress)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Process Connecting AP for checking passwords
        /// </summary>
        /// <param name="accessPoint">The accessPoint.</param>
        /// <param name="apPassword">The ap password</param>
        /// <returns>The result of connecting AP</returns>
        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            // An empty key is refused before the current connection is dropped.
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            if (!this.DisconnectAndConnectAPWithRetry(accessPoint.Ssid, apPassword, true))
            {
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Process Connecting AP for checking passwords automatically
        /// </summary>
        /// <param name="accessPoint">The accessPoint.</param>
        /// <param name="apPassword">The ap password</param>
        /// <returns>The result of connecting AP</returns>
        public bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword)
        {
            apPassword = null;
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            // The SSID must be visible on a band the printer supports before any password is
            // tried.
            if (!this.SearchTargetAp(accessPoint))
            {
                this.ReconnectApBeforeClsIfExist();
                return false;
            }

            // A missing candidate password means the earlier network is rejoined, and no blind
            // attempt is made.
            if (!this.GetCandidatePasswordForCls(accessPoint, out var candidatePassword))
            {
                this.ReconnectApBeforeClsIfExist();
                return false;
            }

            if (!this.DisconnectAndConnectAPWithRetry(accessPoint.Ssid, candidatePassword, true))
            {
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }

            // The password is returned only after a successful connection.
            apPassword = candidatePassword;
            return true;
        }

        /// <summary>
        /// Check the password format of the AP
        /// </summary>
        /// <param name="authentication">ApPassAuthentication</param>
        /// <param name="apPassword">AP password</param>
        /// <returns>Result of the password format check</returns>
        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // Authentications listed here share the WPA/WPA2 rule or the WPA3 length rule.
            switch (authentication)
            {
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.WpaEap:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.WpaWpa2mixEap:
                case ApPassAuthentication.WpaWpa2mixPsk:
                    return this.CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);
                case ApPassAuthentication.Wpa3Sae:
                case ApPassAuthentication.Wpa3Eap:
                case ApPassAuthentication.Wpa3192Eap:
                    return this.CheckWpa3PasswordFormat(apPassword);
                case ApPassAuthentication.Wpa2Wpa3mixEap:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    return this.CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);
                default:
                    // WepOpen, Unknown and any other value are not accepted here and throw instead
                    // of returning false.
                    throw new ArgumentException("Invalid Authentication For [CheckPasswordFormat]", nameof(authentication));
            }
        }

        /// <summary>
        /// Open the location service setting
        /// </summary>
        public void OpenLocationService()
        {
            Process.Start(CoreConstants.LocationServiceScheme);
        }

        /// <summary>
        /// Check whether to deny the location service
        /// </summary>
        public bool IsDeniedLocationService()
        {
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwwapiWrapper is null");
                return false;
            }

            // Check setting of location service
            var result = this.cnwwapiWrapper.CnwwapiIsDeniedLocationService();
            return result;
        }

        /// <summary>
        /// Check the location service setting 
        /// </summary>
        public bool IsDeniedLocationServiceForOtherProcess()
        {
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwwapiWrapper is null");
                return false;
            }

            // Check setting of location service
            var result = this.cnwwapiWrapper.CnwwapiIsDeniedLocationServiceForOtherProcess();
            return result;
        }

        /// <summary>
        /// Get the Check Need reboot CLS Printer Oid
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "CLS is printer name")]
        public void CheckNeedRebootClsPrinter()
        {
            // GetInfo
            if (this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out ICnwidssSetupDot11SupportInfo setupDot11SupportInfo) != CnwidssError.Cnwidss_E_OK
                || setupDot11SupportInfo == null)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:GetInfo[TagSetupDot11SupportInfo] is Failed");
                return;
            }

            // OID_Octet3 (Valid Flag (8 8bit - 5 specs flags) )
            // Bit0 - Platform specifications support flag for Selnevel IJ and Selnevel CLS
            var oid3 = setupDot11SupportInfo?.Dot11SupportInfoValidOctet?.ElementAtOrDefault(CoreConstants.OID_Octet3);
            // A missing octet leaves bits null. null & flag is also null, and Convert.ToBoolean
            // turns null into false, so a missing octet reads as "flag clear".
            int? bits = oid3 == null ? null : (int?)oid3.GetValueOrDefault();
            int OID_PlatformSpecificationsSupportFlag = CoreConstants.OID_PlatformSpecificationsSupportFlag;
            bool b0 = Convert.ToBoolean(bits & OID_PlatformSpecificationsSupportFlag);

            // OID_Octet30 (Mandatory - Support Info:- 8 8bit - 8 Printer specs flags)
            // Bit1 -  Flag to check whether cls after reboot is required or not on multifunctional printer.
            var oid30 = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet30);
            // Read the same way, a missing octet 30 means no reboot is needed.
            bits = oid30 == null ? null : (int?)oid30.GetValueOrDefault();
            int OID_PlatformSpecificationsCLSAfterRebootFlag = CoreConstants.OID_PlatformSpecificationsCLSAfterRebootFlag;
            bool b1 = Convert.ToBoolean(bits & OID_PlatformSpecificationsCLSAfterRebootFlag);

            // if b0 is true
            if (b0)
            {
                if (b1)
                {
                    // Bit1 : true Need CLS After Reboot
                    CrossModelHandler.TraceLog("CablelessSetupService:Need CLS After Reboot");
                    this.IsNeedRebootClsPrinter = true;
                    this.PrinterType.UpdateByValue("NCA");
                }
                else
                {
                    // Bit1 : false Not Need CLS After Reboot
                    CrossModelHandler.TraceLog("CablelessSetupService:Not Need CLS After Reboot");
                    this.IsNeedRebootClsPrinter = false;
                    this.PrinterType.UpdateByValue("IJ");
                }
            }
            else
            {
                // Bit0 : false specs unsupported
                CrossModelHandler.TraceLog("CablelessSetupService:PlatformSpec is Unsupported");
                // Without platform support the printer is treated as not needing a reboot, and
                // PrinterType is left unchanged.
                this.IsNeedRebootClsPrinter = false;
            }
        }

        /// <summary>
        /// Check if the AP search supports BSSID
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "ESSID", Justification = "ESSID is SSID")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "BSSID", Justification = "BSSID is project name")]
        public void CheckAPSearchSupportBSSID()
        {
            if (this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out ICnwidssSetupDot11SupportInfo setupDot11SupportInfo) != CnwidssError.Cnwidss_E_OK
                || setupDot11SupportInfo == null)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:GetInfo[TagSetupDot11SupportInfo] is Failed");
                // If the query fails, no BSSID comparison is done. If the printer reports no
                // platform support, a comparison is done (see the else branch below).
                this.IsBSSIDCompareNeeded = false;
                return;
            }

            // OID_Octet3 (Valid Flag (8 8bit - 5 specs flags) )
            // Bit0 - Platform specifications support flag for Selnevel IJ and Selnevel CLS
            var oid3 = setupDot11SupportInfo?.Dot11SupportInfoValidOctet?.ElementAtOrDefault(CoreConstants.OID_Octet3);
            int? bits = oid3 == null ? null : (int?)oid3.GetValueOrDefault();
            int OID_PlatformSpecificationsSupportFlag = CoreConstants.OID_PlatformSpecificationsSupportFlag;
            bool b0 = Convert.ToBoolean(bits & OID_PlatformSpecificationsSupportFlag);
            if (b0)
            {
                // OID_Octet30 (Mandatory - Support Info:- 8 8bit - 8 Printer specs flags)
                // Bit8 -  Flag about AP search result BSSID support.
                var oid30 = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet30);
                bits = oid30 == null ? null : (int?)oid30.GetValueOrDefault();
                int OID_PlatformSpecificationsApSearchResultBSSIDSupportFlag =
                    CoreConstants.OID_PlatformSpecificationsApSearchResultBSSIDSupportFlag;

                bool b1 = Convert.ToBoolean(bits & OID_PlatformSpecificationsApSearchResultBSSIDSupportFlag);

                if (b1)
                {
                    // Bit8 : true Supporting BSSID
                    CrossModelHandler.TraceLog("CablelessSetupService:APSearch Support BSSID");
                    this.IsBSSIDCompareNeeded = true;
                    this.PrinterType.UpdateByValue("IJ");
                }
                else
                {
                    // Bit8 : false Not Supporting BSSID
                    CrossModelHandler.TraceLog("CablelessSetupService:APSearch Not Support BSSID");
                    this.IsBSSIDCompareNeeded = false;
                    this.PrinterType.UpdateByValue("NCA");
                }
            }
            else
            {
                // Bit0 : false specs unsupported
                CrossModelHandler.TraceLog("CablelessSetupService:PlatformSpec is Unsupported");
                // Unlike a failed query, a printer without platform support is still compared by
                // BSSID.
                this.IsBSSIDCompareNeeded = true;
            }
        }

        /// <summary>
        /// Get WPA3 Password length MIN and MAX
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "OID", Justification = "OID is project name")]
        public void GetWPA3Passkeylength()
        {
            if (this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out ICnwidssSetupDot11SupportInfo setupDot11SupportInfo) != CnwidssError.Cnwidss_E_OK
                || setupDot11SupportInfo == null)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:GetInfo[TagSetupDot11SupportInfo] is Failed");
                return;
            }

            // OID_Octet4 (Valid Flag (8 8bit - 5 specs flags) )
            // Bit1 -  WPA3 passkey length Min
            // Bit2 -  WPA3 passkey length Max
            var oid4 = setupDot11SupportInfo?.Dot11SupportInfoValidOctet?.ElementAtOrDefault(CoreConstants.OID_Octet4);
            int? bits = oid4 == null ? null : (int?)oid4.GetValueOrDefault();
            int OID_LineEncrkeyLengthMinFlag = CoreConstants.OID_WPA3PasskeyLengthMinFlag;
            bool line_b1 = Convert.ToBoolean(bits & OID_LineEncrkeyLengthMinFlag);

            // This reads the same octet as the Min flag, because both flags share OID_Octet4.
            oid4 = setupDot11SupportInfo?.Dot11SupportInfoValidOctet?.ElementAtOrDefault(CoreConstants.OID_Octet4);
            bits = oid4 == null ? null : (int?)oid4.GetValueOrDefault();
            int OID_LineEncrkeyLengthMaxFlag = CoreConstants.OID_WPA3PasskeyLengthMaxFlag;
            bool line_b2 = Convert.ToBoolean(bits & OID_LineEncrkeyLengthMaxFlag);

            if (line_b1 && line_b2)
            {
                // OID_Octet31 (WPA3 passkey length Min)  OID_Octet31(valueH), OID_Octet32(valueL)
                // OID_Octet33 (WPA3 passkey length Max)  OID_Octet33(valueH), OID_Octet34(valueL)
                var oid = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet31);
                // The length is stored as two octets, high byte first. For example, 0x01 and 0x00
                // give 256, and 0x00 and 0x08 give 8. If either octet is missing the sum is null,
                // and Convert.ToInt32 turns null into 0.
                int? bits_upper_byte = oid == null ? null : (int?)oid.GetValueOrDefault() << 8;
                oid = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet32);
                int? bits_lower_byte = oid == null ? null : (int?)oid.GetValueOrDefault();
                int min_bits = Convert.ToInt32(bits_upper_byte + bits_lower_byte);

                oid = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet33);
                bits_upper_byte = oid == null ? null : (int?)oid.GetValueOrDefault() << 8;
                oid = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet34);
                bits_lower_byte = oid == null ? null : (int?)oid.GetValueOrDefault();
                int max_bits = Convert.ToInt32(bits_upper_byte + bits_lower_byte);

                // The printer's range replaces the current limits only when min is not above max.
                // Otherwise the limits already in place stay.
                if (min_bits <= max_bits)
                {
                    this.wpa3PasswordLengthMin = min_bits;
                    this.wpa3PasswordLengthMax = max_bits;
                }

                // The type is decided by the printer's values, even when they were not applied
                // above. Exactly the default pair gives "IJ". Any other pair gives "NCA".
                if (min_bits == CoreConstants.WPA3PasswordLengthMinDefault && max_bits == CoreConstants.WPA3PasswordLengthMaxDefault)
                {
                    this.PrinterType.UpdateByValue("IJ");
                }
                else
                {
                    this.PrinterType.UpdateByValue("NCA");
                }

                CrossModelHandler.TraceLog("CablelessSetupService:PassKeyLength Min:" + min_bits.ToString());
                CrossModelHandler.TraceLog("CablelessSetupService:PassKeyLength Max:" + max_bits.ToString());
            }
            else
            {
                // Bit1 or Bit2 : false specs unsupported
                CrossModelHandler.TraceLog("CablelessSetupService:PassKeyLength is Unsupported");
            }
        }

        /// <summary>
        /// Connect to AP with assigning dhcp of printer.
        /// </summary>
        /// <param name="ssid">the ap's ssid</param>
        /// <param name="password">the ap's password</param>
        /// <param name="isTemporary">Connect the temporary connection or not</param>
        /// <param name="macAdress">The mac address.</param>
        /// <returns>The result of connection and sending infra info.</returns>
        private bool DisconnectAndConnectApWithDhcpAssign(string ssid, string password, bool isTemporary = false, string macAdress = null)
        {
            if (string.IsNullOrEmpty(ssid))
            {
                CrossModelHandler.TraceLog("ssid is null or empty");
                return false;
            }

            // Connect AP
            if (!this.DisconnectAndConnectAPWithRetry(ssid, password, isTemporary, macAdress))
            {
                return false;
            }

            // Wait Printer have been assigned a new address by Dhcp
            if (!this.IsSuccessWaitDhcpAssigningIfDhcpEnv())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check the password format of the AP (WPA/WPA2/WPA-WPA2/WPA2-WPA3)
        /// </summary>
        /// <param name="apPassword">AP password</param>
        /// <returns>Result of the password format check</returns>
        private bool CheckWpaWpa2Wpa2Wpa3PasswordFormat(string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // WPA passphrases run from 8 to 63 characters. 64 characters are accepted only as a
            // raw hexadecimal key.
            if (apPassword.Length < 8 || apPassword.Length > 64)
            {
                return false;
            }

            if (apPassword.Length == 64)
            {
                foreach (var character in apPassword)
                {
                    if (!Uri.IsHexDigit(character))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Check the password format of the AP  (WPA3)
        /// </summary>
        /// <param name="apPassword">AP password</param>
        /// <returns>Result of the password format check</returns>
        private bool CheckWpa3PasswordFormat(string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // The limits are the defaults, or the range read from the printer by
            // GetWPA3Passkeylength.
            if (apPassword.Length < this.wpa3PasswordLengthMin || apPassword.Length > this.wpa3PasswordLengthMax)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Process searching all AP.
        /// </summary>
        /// <param name="nicList">The nic list.</param>
        private void SearchAllApAndClsPrinters(IEnumerable<INic> nicList)
        {
            if (nicList == null)
            {
                CrossModelHandler.TraceLog("nicList is null");
                return;
            }

            if (this.cnwidssWrapper == null || this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("Required Property is null");
                return;
            }

            var apList = new List<IAccessPoint>();
            // The admin-only enumeration includes stored keys. If it fails, the profiles are
            // listed without passwords instead.
            var result = this.cnwidssWrapper.EnumProfileInfoForAdminOnly(out var profileInfos);
            if (!result)
            {
                this.cnwidssWrapper.EnumProfileInfoWithoutPassword(out profileInfos);
            }

            CrossModelHandler.TraceLog(string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "tmpResult is {0}",
                result));

            CrossModelHandler.TraceLog(string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "profileInfosCount is {0}",
                profileInfos.Count));

            this.cnwidssWrapper.EnumNicInfo(out var nicInfos);

            // The scan timeout is 10000 ms and is set before any NIC is scanned.
            this.cnwidifWrapper.SetTimeout(10000, CnwidifTimeoutCode.CNWIDIF_TIMEOUT_CODE_SCANAP);

            List<int> signalLevel = null;
            foreach (var nic in nicList)
            {
                if (nic.NicType == NicType.NicTypeWireless)
                {
                    this.cnwidifWrapper.GetApInfo(nic.NicIndex, string.Empty, out var objectKeyValuePairList);
                    // The AP list is read through Count, so it is expected to be non-null even
                    // when empty.
                    if (objectKeyValuePairList.Count > 0)
                    {
                        foreach (var apInfo in objectKeyValuePairList)
                        {
                            // Check AP's duplicated
                            if (apList.Exists(a => a.MacAddress == apInfo.BssidStr))
                            {
                                continue;
                            }

                            // The stored profile and NIC info are matched to the scanned AP by
                            // SSID. The first profile with that SSID is used.
                            var ap = AccessPointFactory.CreateAccessPoint(
                                apInfo,
                                profileInfos?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr),
                                nicInfos?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr),
                                nic);

                            if (ap == null)
                            {
                                continue;
                            }

                            // Check from nic whether the AP has already connected.
                            ap.IsConnected = nicList.ToList().Exists(n => ap.Ssid == n.ConnectSsid);

                            // Only the first reported signal value is kept. The list is reused
                            // across iterations, and the value is read only when the call returns
                            // a positive count.
                            if (this.cnwidifWrapper.GetSignalQuality(nic.NicIndex, ap.Ssid, out signalLevel) > 0)
                            {
                                if (signalLevel != null)
                                {
                                    ap.SignalLevel = signalLevel.FirstOrDefault();
                                }
                            }

                            // Add ap into list
                            apList.Add(ap);

                            // An AP the factory recognises as a printer is reported only through
                            // the printer callback, and every other AP only through the AP
                            // callback. Both callbacks must be set before the search.
                            var cls = PrinterFactory.CreateClsPrinter(ap);
                            if (cls == null)
                            {
                                this.SearchApCallBackAction.Invoke(ap);
                            }
                            else
                            {
                                this.SearchClsCallBackAction.Invoke(cls);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Process check wheter printer frequency and ap frequency are matched.
        /// </summary>
        /// <param name="frequency">The frequency of PC. When null passed, returns false.</param>
        /// <returns>Tthe search result. If search is failed, returns false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "The name is reasonable.")]
        private bool IsMatchFrequency(WifiFrequencyBand? frequency)
        {
            // A null band never matches, and neither does an Unknown printer band, because the
            // switch has no case for it.
            if (frequency == null)
            {
                return false;
            }

            switch (this.FrequencyOfPrinter)
            {
                case SupportFrequencyBand.FrequencyAll:
                    if (frequency == WifiFrequencyBand._24GHz ||
                        frequency == WifiFrequencyBand._5GHz)
                    {
                        return true;
                    }

                    break;
                case SupportFrequencyBand.Frequency2400:
                    if (frequency == WifiFrequencyBand._24GHz)
                    {
                        return true;
                    }

                    break;
                case SupportFrequencyBand.Frequency5000:
                    if (frequency == WifiFrequencyBand._5GHz)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Process Sending Info to Printer.
        /// </summary>
        /// <typeparam name="T">Type of Info to send.</typeparam>
        /// <param name="targetAp">AP to set to printer.</param>
        /// <returns>
        /// The result of sending info to printer.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        private CLSProcessResult SendInfraInfoToPrinter<T>(IAccessPoint targetAp)
            where T : class
        {
            // Only these two interfaces have a matching SetInfo path. Any other T is refused
            // before the printer is queried.
            if (typeof(T) != typeof(ICnwidssSetupInfraInfo) && typeof(T) != typeof(ICnwidssSetupInfraModeWithReservedInfo))
            {
                CrossModelHandler.TraceLog("Type T is invalid interface");
                return CLSProcessResult.Failed_SetInfo;
            }

            if (targetAp == null)
            {
                CrossModelHandler.TraceLog("targetAp is null");
                return CLSProcessResult.Failed_SetInfo;
            }

            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return CLSProcessResult.Failed_SetInfo;
            }

            if (this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out T infraInfo) != CnwidssError.Cnwidss_E_OK
                || infraInfo == null)
            {
                return CLSProcessResult.Failed_GetInfo;
            }

            // GetInfo fills the current settings first, so fields this code does not set keep the
            // printer's own values.
            return this.SetSendInfraInfo((T)infraInfo, targetAp);
        }

        /// <summary>
        /// Process Setting Infra Information.
        /// </summary>
        /// <typeparam name="T">Type of Info to set.</typeparam>
        /// <param name="targetAp">Target AP to set to printer.</param>
        /// <param name="infraInfo">Infra Info to set to printer.</param>
        /// <returns>
        /// The result of sending info to printer.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        private CLSProcessResult SetSendInfraInfo<T>(T infraInfo, IAccessPoint targetAp)
            where T : class
        {
            if (typeof(T) != typeof(ICnwidssSetupInfraInfo) && typeof(T) != typeof(ICnwidssSetupInfraModeWithReservedInfo))
            {
                CrossModelHandler.TraceLog("Type T is invalid interface");
                return CLSProcessResult.Failed_SetInfo;
            }

            if (infraInfo == null)
            {
                CrossModelHandler.TraceLog("infraInfo is null");
                return CLSProcessResult.Failed_SetInfo;
            }

            var commonInfo = infraInfo as ICnwidssSetupInfraCommonInfo;
            if (!this.SetCommonInfoToInfraInfo(targetAp.Authentication, ref commonInfo))
            {
                return CLSProcessResult.Failed_SetInfo;
            }

            // Result Value
            var result = (CnwidssError)(-999);

            if (typeof(T) == typeof(ICnwidssSetupInfraInfo))
            {
                var t = commonInfo as ICnwidssSetupInfraInfo;
                // The SSID is taken from TargetClsAp. Encryption, authentication and channel come
                // from targetAp.
                t.Dot11InfraSsid = this.TargetClsAp.Ssid;

                if (targetAp.Encryption == null)
                {
                    return CLSProcessResult.Failed_SetInfo;
                }

                t.Dot11InfraEncryption = targetAp.Encryption.Value;
                t.Dot11InfraAuthentication = this.ConvertToInfraAuthentication(targetAp.Authentication);
                t.Dot11InfraChannel = (int)targetAp.Channel;

                result = this.cnwidssWrapper.SetInfo(
                    this.TargetClsPrinter.IPv4AddressStr,
                    this.TargetClsPrinter.MacAddress,
                    0,
                    t,
                    (uint)(this.ExecuteClsNic?.NicIndex ?? 0));
            }
            else if (typeof(T) == typeof(ICnwidssSetupInfraModeWithReservedInfo))
            {
                var t = commonInfo as ICnwidssSetupInfraModeWithReservedInfo;
                result = this.cnwidssWrapper.SetInfo(
                    this.TargetClsPrinter.IPv4AddressStr,
                    this.TargetClsPrinter.MacAddress,
                    0,
                    t,
                    (uint)(this.ExecuteClsNic?.NicIndex ?? 0));
            }

            // Any SetInfo error, including one caused by a bad setting, is reported as
            // Failed_GetInfo.
            return result == CnwidssError.Cnwidss_E_OK ? CLSProcessResult.Success : CLSProcessResult.Failed_GetInfo;
        }

        /// <summary>
        /// Set infra info for printer.
        /// </summary>
        /// <param name="authentication">AP password authentication to connect to.</param>
        /// <param name="infraCommonInfo">Infra info to set.</param>
        /// <returns>The result that infra info has fully set.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "I", Justification = "No Problem")]
        private bool SetCommonInfoToInfraInfo(ApPassAuthentication authentication, ref ICnwidssSetupInfraCommonInfo infraCommonInfo)
        {
            if (infraCommonInfo == null)
            {
                CrossModelHandler.TraceLog("infraCommonInfo is null");
                return false;
            }

            // DOT11 Mode
            infraCommonInfo.Dot11Mode = DOT11MODE_INFRA;

            // DHCP Auto enable
            infraCommonInfo.DhcpState = DHCP_ON;

            // IPv6 Auto enable
            infraCommonInfo.Ipv6State = IPV6_ON;

            // Authentication
            var targetAuth = this.ConvertToInfraAuthentication(authentication);
            // An unknown authentication cannot be sent to the printer, so the whole setting is
            // refused.
            if (targetAuth == AUTH_UNKNOWN)
            {
                return false;
            }
            else if (targetAuth == AUTH_NONE)
            {
                // An open network needs no key, so the password lookup and its empty check are
                // skipped.
                return true; // No password in case of NONE
            }
            else
            {
                // Password
                var targetPassword = this.GetPassword(this.TargetClsAp);
                if (string.IsNullOrEmpty(targetPassword))
                {
                    return false;
                }

                switch (targetAuth)
                {
                    case AUTH_WPA2MIX_PSK:
                        // The key is cut to at most CNWIDSS_WPA2_PASS_SIZE characters. A
                        // 70-character string keeps its first 65, and a 12-character one is sent
                        // unchanged.
                        infraCommonInfo.Dot11InfraWpaPasskey = targetPassword.Length < CNWIDSS_WPA2_PASS_SIZE ? targetPassword : targetPassword.Substring(0, CNWIDSS_WPA2_PASS_SIZE);
                        break;
                    case AUTH_WPA3_SAE:
                        // The WPA3 key allows up to CNWIDSS_WPA3_PASS_SIZE characters. A
                        // 300-character string is cut to 256.
                        infraCommonInfo.Dot11InfraWpaPasskey255 = targetPassword.Length < CNWIDSS_WPA3_PASS_SIZE ? targetPassword : targetPassword.Substring(0, CNWIDSS_WPA3_PASS_SIZE);
                        break;
                    case AUTH_WPA2_WPA3MIX_PSK:
                        infraCommonInfo.Dot11InfraWpaPasskey = targetPassword.Length < CNWIDSS_WPA2_PASS_SIZE ? targetPassword : targetPassword.Substring(0, CNWIDSS_WPA2_PASS_SIZE);
                        break;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Process Connecting to the AP with multi-attempts.
        /// </summary>
        /// <param name="ssid">
        /// The ssid to disconnect then connect.
        /// </param>
        /// <param name="password">The AP nic result.</param>
        /// <param name="isTemporary">Connect the temporary connection or not</param>
        /// <param name="macAdress">The mac address.</param>
        /// <returns>
        /// The AP disconnect/connect result.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Ap", Justification = "Ap is project name")]
        private bool DisconnectAndConnectAPWithRetry(string ssid, string password, bool isTemporary = false, string macAdress = null)
        {
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            if (this.ExecuteClsNic == null)
            {
                CrossModelHandler.TraceLog("ExecuteClsNic is null");
                return false;
            }

            if (string.IsNullOrEmpty(ssid))
            {
                CrossModelHandler.TraceLog("ssid is null or empty");
                return false;
            }

            // The NIC is disconnected once, before the attempts, not before each retry.
            this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);

            // There are three attempts, each after a 2-second pause. A failing call therefore
            // blocks for at least 6 seconds plus the time of the ConnectAp calls.
            for (int index = 0; index < 3; index++)
            {
                // sleep for 2 seconds
                System.Threading.Thread.Sleep(2000);

                var result = this.cnwidifWrapper.ConnectAp(
                    this.ExecuteClsNic.NicIndex, 
                    ssid,
                    macAdress,
                     password, 
                     isTemporary);
                // The first successful attempt ends the loop. Only failures are logged.
                if (result == CnwidifError.CnwidifError_CODE_SUCCESS)
                {
                    return true;
                }

                CrossModelHandler.TraceLog(string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "ConnectAp is Error: {0}.",
                    result.ToString()));
            }

            return false;
        }

        /// <summary>
        /// Process Wait for Assinging of new address by Dhcp of printer.
        /// If dhcp of nic is not enable, return true;
        /// </summary>
        /// <returns>
        /// Result whether Connecting AP succeeding.
        /// </returns>
        private bool IsSuccessWaitDhcpAssigningIfDhcpEnv()
        {
            if (this.ExecuteClsNic == null)
            {
                CrossModelHandler.TraceLog("ExecuteClsNic is null");
                return false;
            }

            // A lease is waited for only on a DHCP-enabled NIC. A NIC with a static address counts
            // as ready at once.
            if (this.ExecuteClsNic.IsDhcpEnable && (this.cnwidifWrapper.DhcpV4LeaseObtain(this.ExecuteClsNic.NicIndex) != CnwidifError.CnwidifError_CODE_SUCCESS))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get Password
        /// </summary>
        /// <param name="targetAp">AP to connect to.</param>
        /// <returns>
        /// The entered password.
        /// </returns>
        private string GetPassword(IAccessPoint targetAp)
        {
            // A stored profile key takes priority over a key the user entered.
            var profilePassword = targetAp?.Profile?.Dot11Key;
            if (!string.IsNullOrEmpty(profilePassword))
            {
                return profilePassword;
            }

            var enteredPassword = targetAp?.EnteredPassword;
            if (!string.IsNullOrEmpty(enteredPassword))
            {
                return enteredPassword;
            }

            return null;
        }

        /// <summary>
        /// Convert To Printer Side
        /// </summary>
        /// <param name="authentication">Auth value from profile/nicinfo</param>
        /// <returns>Converted auth value for printer</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is printertype name")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1508:AvoidDeadConditionalCode", Justification = "Should code for readability")]
        private int ConvertToInfraAuthentication(ApPassAuthentication authentication)
        {
            switch (authentication)
            {
                // An open network has no key and maps to AUTH_NONE.
                case ApPassAuthentication.Open:
                    return AUTH_NONE;
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.WpaEap:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.WpaWpa2mixEap:
                case ApPassAuthentication.WpaWpa2mixPsk:
                    return AUTH_WPA2MIX_PSK;
                case ApPassAuthentication.Wpa3Sae:
                case ApPassAuthentication.Wpa3Eap:
                case ApPassAuthentication.Wpa3192Eap:
                    return AUTH_WPA3_SAE;
                case ApPassAuthentication.Wpa2Wpa3mixEap:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    return AUTH_WPA2_WPA3MIX_PSK;
                // Any value without a case, including WpaNone, maps to AUTH_UNKNOWN, which the
                // callers treat as unsendable.
                default:
                    // Including WpaNone case..
                    return AUTH_UNKNOWN;
            }
        }

        /// <summary>
        /// Process ApSearchExecuteWithParams process to search target-AP.
        /// </summary>
        /// <param name="targetAp">Search AP. When null is passed, all APs are searched.</param>
        /// <returns>
        /// The result whether ApSearchExecuteWithParams is success.
        /// </returns>
        private CLSApSearchWithParamsResult ApSearchWithParams(IAccessPoint targetAp)
        {
            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return CLSApSearchWithParamsResult.Failed;
            }

            // A null targetAp passes a null SSID and channel, which asks the printer for a full
            // search.
            var ret = this.cnwidssWrapper.ApSearchExecuteWithParams(
                 this.TargetClsPrinter.IPv4AddressStr,
                 this.TargetClsPrinter.MacAddress,
                 targetAp?.Ssid,
                 null,
                 (int?)targetAp?.Channel,
                 this.FrequencyOfPrinter,
                 (uint)(this.ExecuteClsNic?.NicIndex ?? 0));

            // Both "not supported" and "disabled" mean the printer cannot search with parameters.
            // This differs from a failed search.
            if (ret == CnwidssError.NotSupported_CnwIdSS || ret == CnwidssError.DisableFunction_CnwIdSS)
            {
                return CLSApSearchWithParamsResult.UnsupportedForTargetApSearch;
            }

            return ret == CnwidssError.Cnwidss_E_OK ? CLSApSearchWithParamsResult.Success : CLSApSearchWithParamsResult.Failed;
        }

        /// <summary>
        /// Get APSearchResult From CNW_ID_APSEARCH_RESULT.
        /// </summary>
        /// <returns>
        /// Result whether GetApSearchResult is success.
        /// </returns>
        private bool GetApSearchResult()
        {
            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return false;
            }

            var result = this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out ICnwidssSetupApSearchInfo apSearchInfo);

            if (result != CnwidssError.Cnwidss_E_OK)
            {
                return false;
            }

            var count = apSearchInfo?.Dot11APSearchcanResultCount;
            // A count of zero is accepted and asks for an empty list. A missing or negative count
            // fails.
            if ((count == null) || (count < 0))
            {
                return false;
            }

            result = this.cnwidssWrapper.GetApSearchInfoList(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)count,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out List<ICnwidssSetupApSearchResultInfo> objectKeyValuePairsList);

            if (result != CnwidssError.Cnwidss_E_OK)
            {
                return false;
            }

            if (objectKeyValuePairsList == null)
            {
                return false;
            }

            foreach (var objectKeyValuePairs in objectKeyValuePairsList)
            {
                var ap = AccessPointFactory.CreateAccessPoint(objectKeyValuePairs);

                // Each AP the printer reports is passed to the callback, which must be set.
                this.SearchApByPrinterCallBackAction.Invoke(ap);
            }

            return true;
        }

        /// <summary>
        /// Get Candidate Password For Cls
        /// Participation Priority of password
        /// 1.Profile Password of the selected AccessPoint (Profile Password: Nicinfo (PC))
        /// 2.ApConnectedBeforeCls Password (Profile Password: Nicinfo (PC))
        /// </summary>
        /// <param name="accessPoint">selected accessPoint</param>
        /// <param name="password">candidate password</param>
        /// <returns>The result of getting candidate password</returns>
        private bool GetCandidatePasswordForCls(IAccessPoint accessPoint, out string password)
        {
            password = null;
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return false;
            }

            // Only the admin enumeration returns keys, so there is no fallback without passwords
            // here.
            var result = this.cnwidssWrapper.EnumProfileInfoForAdminOnly(out var profileInfos);
            if (!result)
            {
                return false;
            }

            // The selected AP's own profile comes first. Next is the profile of the network joined
            // before setup.
            var targetProfile =
                     profileInfos.FirstOrDefault(p => p.Dot11Ssid == accessPoint.Ssid) ??
                     profileInfos.FirstOrDefault(p => p.Dot11Ssid == this.ApConnectedBeforeCls?.Ssid);

            if (string.IsNullOrEmpty(targetProfile?.Dot11Key))
            {
                // Whether a key was found is recorded for usage information before returning.
                this.IsGetSuccessfulPW.UpdateByValue(false);
                return false;
            }

            this.IsGetSuccessfulPW.UpdateByValue(true);
            password = targetProfile?.Dot11Key;
            return true;
        }

        /// <summary>
        /// Reconnect the AP which connected before setup
        /// </summary>
        private void ReconnectApBeforeClsIfExist()
        {
            // If no AP was joined before setup, nothing happens. Unlike the method below, the PC
            // is not disconnected.
            if (this.ApConnectedBeforeCls == null)
            {
                return;
            }

            // Skip AP connection setting if already connected
            if (this.ApConnectionCheck(this.ApConnectedBeforeCls))
            {
                return;
            }

            // Connect AP
            this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls.Ssid, this.ApConnectedBeforeCls.Profile?.Dot11Key);
        }

        /// <summary>
        /// Disconnect AP if CLS and not connected from the start, reconnect the AP if the AP was connected from the start
        /// </summary>
        private void DisconnectOrReconnectApBeforeClsIfExist()
        {
            if (this.ApConnectedBeforeCls == null)
            {
                // If no AP was joined before setup, the PC is left disconnected instead of staying
                // on the printer's network.
                this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);
                return;
            }

            // Skip AP connection setting if already connected
            if (this.ApConnectionCheck(this.ApConnectedBeforeCls))
            {
                return;
            }

            // Connect AP
            this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls.Ssid, this.ApConnectedBeforeCls.Profile?.Dot11Key);
        }

        /// <summary>
        /// Check whether AP is connected.
        /// </summary>
        /// <param name="accessPoint">The accessPoint.</param>
        /// <returns>The result of check</returns>
        private bool ApConnectionCheck(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            foreach (var nic in this.GetAllNics())
            {
                // Check connect ssid
                if (nic.ConnectSsid == accessPoint.Ssid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check Initial Setup State via CLS connection.
        /// Use SNMP v3 to acquire OID-Value.
        /// </summary>
        /// <returns>
        /// This value will be null, when CLS connection is failed.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is product name")]
        private bool? CheckInitSetupStateViaCLSConnection()
        {
            // Step1 : Check Ip Property. And address is valid, Send SNMP v3.
            var ip4Address = this.TargetClsPrinter?.IPv4AddressStr;
            // An index of 0 stands for "no NIC registered" and stops the check.
            var nodeId = (uint)(this.ExecuteClsNic?.NicIndex ?? 0);

            if (string.IsNullOrEmpty(ip4Address) || (nodeId <= 0))
            {
                return null;
            }

            // Step2 : Get PC address & IF number
            this.cnwidifWrapper.GetIfInfo(out var ifInfos);

            if ((ifInfos?.Count ?? 0) <= 0)
            {
                return null;
            }

            string pcIpAddress = null;

            // IfIndex of cnwidif Infinfos and IfIndex of cnw_wapi nicInfos are the same.
            foreach (var ifInfo in ifInfos)
            {
                // The PC's own address is found by matching the registered NIC's MAC against the
                // interface list.
                if (this.ExecuteClsNic?.MacAddressStr != null
                     && string.Equals(this.ExecuteClsNic?.MacAddressStr, ifInfo?.MacAddressStr))
                {
                    // get the IP address of Wireless Nic
                    pcIpAddress = ifInfo?.Ipv4AddressList?.FirstOrDefault()?.Ipv4AddressStr;
                    break;
                }
            }

            if (string.IsNullOrEmpty(pcIpAddress))
            {
                return null;
            }

            // Step3 : execute SNMP V3
            ISnmpHandler snmpHandler = new SnmpHandler(this.cnwidcsWrapper, this.cnwwapiWrapper, ip4Address, pcIpAddress, nodeId);
            // True only when the OID equals the Active value. Any other reply, including an error
            // value, gives false.
            return snmpHandler.GetInitSetupStateOidInfoBySNMPV3() == CoreConstants.OID_NetAdptInitialSetupState_Active;
        }

        /// <summary>
        /// Check if need to reserve Infra Setting Info
        /// </summary>
        private bool CheckIsSupportReserveInfraInfo()
        {
            // Read OID info to find out the model can or can not support the feature
            if (this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out ICnwidssSetupDot11SupportInfo setupDot11SupportInfo) != CnwidssError.Cnwidss_E_OK
                || setupDot11SupportInfo == null)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:GetInfo[TagSetupDot11SupportInfo] is Failed");
                return false;
            }

            // OID_Octet3 (Valid Flag (8 8bit - 5 specs flags) )
            // Platform specifications support flag (also Reserved SSID info setting support flag)
            var oid3 = setupDot11SupportInfo?.Dot11SupportInfoValidOctet?.ElementAtOrDefault(CoreConstants.OID_Octet3);
            int? bits = oid3 == null ? null : (int?)oid3.GetValueOrDefault();
            int SpecsSupportBit = CoreConstants.OID_ReservedSettingDataSupportFlag;
            // Both the support bit and the enable bit must be set. A missing octet reads as unset.
            var first = Convert.ToBoolean(bits & SpecsSupportBit);

            // OID_Octet29 (Support Info)
            // Reserved SSID info setting data enable flag
            var oid29 = setupDot11SupportInfo?.Dot11SupportInfoData?.ElementAtOrDefault(CoreConstants.OID_Octet29);
            bits = oid29 == null ? null : (int?)oid29.GetValueOrDefault();
            int EnableBit = CoreConstants.OID_ReservedSettingDataEnableFlag;
            var second = Convert.ToBoolean(bits & EnableBit);

            if (first && second)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:ReserveInfraInfo is Support on this Printer");
                this.IsSupportReserveInfraInfo = true;
            }
            else
            {
                CrossModelHandler.TraceLog("CablelessSetupService:ReserveInfraInfo is Unsupported on this Printer");
                this.IsSupportReserveInfraInfo = false;
            }

            // True means only that the printer answered. Whether it supports reserving is given by
            // IsSupportReserveInfraInfo.
            return true;
        }

        /// <summary>
        /// Process Reserving Infra Info To Cls Printer
        /// </summary>
        /// <param name="reserveSsid">Value of SSID for host reserve</param>
        /// <param name="reserveAuth">Value of the Authentication for host reserve</param>
        /// <returns>
        /// The result whether Reserving Infra Info is Succeeded.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Ssid", Justification = "SSID is product name")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Cls", Justification = "Cls is product name")]
        private CLSReserveResult ReserveInfraInfoToClsPrinter(string reserveSsid, ApPassAuthentication reserveAuth)
        {
            // Get the Infra Setting info
            if (this.cnwidssWrapper.GetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0),
                out ICnwidssSetupInfraReservedSsidInfo reservedSsidInfraInfo) != CnwidssError.Cnwidss_E_OK
                || reservedSsidInfraInfo == null)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:GetInfo[SetupInfraReservedSsidInfo] is Failed");
                return CLSReserveResult.Failed;
            }

            reservedSsidInfraInfo.Dot11InfraReservedSsid = reserveSsid;
            // The authentication is converted the same way as for sending, so an unknown value
            // goes out as AUTH_UNKNOWN.
            reservedSsidInfraInfo.Dot11InfraReservedAuthentication = this.ConvertToInfraAuthentication(reserveAuth);

            // Set the Infra Setting info with host Ssid info
            var result = this.cnwidssWrapper.SetInfo(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                0,
                reservedSsidInfraInfo,
                (uint)(this.ExecuteClsNic?.NicIndex ?? 0));

            if (result == CnwidssError.Cnwidss_E_OK)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:ReserveInfraInfo is Success");
                return CLSReserveResult.Success;
            }
            else if (result == CnwidssError.Cnwidss_E_AP_UNSUPPORTEDAUTH)
            {
                CrossModelHandler.TraceLog("CablelessSetupService:The Auth of ReserveInfraInfo is Unsupported on this Printer");
                return CLSReserveResult.AuthUnsupported;
            }
            else
            {
                CrossModelHandler.TraceLog("CablelessSetupService:ReserveInfraInfo is Failed");
                return CLSReserveResult.Failed;
            }
        }

        /// <summary>
        /// Check if need to reserve Infra Info on Printer by IsPrinterSupportAuthOfHostSsidByReserveInfraInfo and detected AP
        /// </summary>
        private bool? IsNeedReserveInfraInfoJustBeforeSendSetting()
        {
            // Unless the host SSID was reserved with a supported authentication, reserving is
            // always done again before sending.
            if (!this.IsReserveInfraInfoFinishByHostSsid)
            {
                return true;
            }

            if (this.TargetClsAp == null)
            {
                CrossModelHandler.TraceLog("TargetClsAP is null");
                return null;
            }

            // This compares references. It is true whenever an AP was selected, because
            // TargetClsAp prefers ApSelectedForCls.
            if (this.TargetClsAp == this.ApSelectedForCls)
            {
                // Selected Ssid differs from the reserved host Ssid, so reserving is needed
                return true;
            }

            // With no AP selected, the target is the host AP, which is already reserved.
            return false;
        }

        /// <summary>
        /// Reset All Properties affected by Cls Process
        /// </summary>
        private void ResetCLSProcessParam()
        {
            this.IsInitSetupStateViaCLSConnection = null;
            this.IsPrinterSupportAuthOfHostSsidByReserveInfraInfo = null;
            this.ApSelectedForCls = null;
            this.IsSupportReserveInfraInfo = null;
            this.ExecuteClsNic = null;
            this.ApConnectedBeforeCls = null;
            this.TargetClsPrinter = null;
            this.ApMatchedWithPcConnected = null;
            this.IsNeedRebootClsPrinter = null;
            // Apart from the flags, the WPA3 limits go back to their defaults, so a previous
            // printer's range is not reused.
            this.IsBSSIDCompareNeeded = false;
            this.wpa3PasswordLengthMin = CoreConstants.WPA3PasswordLengthMinDefault;
            this.wpa3PasswordLengthMax = CoreConstants.WPA3PasswordLengthMaxDefault;
            this.frequencyOfPrinter = SupportFrequencyBand.Unknown;
        }
    }
}
