using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Setup Util constants class
    /// </summary>
    // Allow public visibility to assign readable
    public static class CoreConstants
    {
        /// <summary>
        /// User defined constant provider
        /// </summary>
        // Allow public visibility to assign readable
        public static ICoreConstants Constants { get; set; }

        /// <summary>
        /// First EXE Parameter Constant name
        /// </summary>
        public static string EisFirstExeParam => Constants.EisFirstExeParam;

        /// <summary>
        /// PipeServerName
        /// </summary>
        public static string PipeServerName => Constants.PipeServerName;

        /// <summary>
        /// Log output file path
        /// </summary>
        public static string LogOutPath => Constants.LogOutPath;

        /// <summary>
        /// CommunityNameStoreLocationIndicateFilePath
        /// </summary>
        public static string CommunityNameStoreLocationIndicateFilePath =>
            Constants.CommunityNameStoreLocationIndicateFilePath;

        /// <summary>
        /// TimeoutForQueryDeviceList
        /// </summary>
        public static int TimeoutForQueryDeviceList => Constants.TimeoutForQueryDeviceList;

        /// <summary>
        /// Auto Admin Login.
        /// </summary>
        public static bool IsAdminAuth => Constants?.IsAdminAuth ?? false;

        /// <summary>
        /// Cls SSID
        /// </summary>
        public static List<string> ClsSsid => Constants.ClsSsid;

        /// <summary>
        /// CID end
        /// </summary>
        public static List<string> CidEnd => Constants.CidEnd;

        /// <summary>
        /// List of exclude deviceType.
        /// </summary>
        public static List<int> InfraDeviceType => Constants.InfraDeviceType;

        //For ePM Connector

        /// <summary>
        /// App ID of ePM app.xml
        /// </summary>
        public static string EPMasterSetupAppID => Constants.EPMasterSetupAppIDForOtherLayer;

        /// <summary>
        /// EPM program relative path
        /// </summary>
        public static string EPMExePath { get; } = Path.Combine("win", "ESetup.exe");

        /// <summary>
        /// First EXE parameter constant name
        /// </summary>
        public static string EPMFirstExeParam => Constants.EPMFirstExeParam;

        /// <summary>
        /// User account name, passed to ePM MS
        /// </summary>
        public static string EPMUserNameParam => Constants.EPMUserNameParam;

        /// <summary>
        /// Integration folder, passed to ePM MS
        /// </summary>
        public static string EPMIntegrationFolderParam => Constants.EPMIntegrationFolderParam;

        /// <summary>
        /// Max SSID Octet size
        /// </summary>
        public static uint SsidByteMaxSize { get; } = 33;

        /// <summary>
        /// Get app process ID.
        /// </summary>
        public static int AppProcessID { get; } = System.Diagnostics.Process.GetCurrentProcess().Id;

        /// <summary>
        /// Pipe base name.
        /// </summary>
        public static string PipeBaseName { get; } = "vendor-portal-setup-pipe";

        /// <summary>
        /// Registry key of Send info agree data.
        /// </summary>
        public static string RegistryKeyForSendInfoAgree { get; } = @"SOFTWARE\Vendor\DPSendInfoAgree";

        /// <summary>
        /// The default community name
        /// </summary>
        public static string DefaultCommunityName { get; } = "vendor_admin";

        /// <summary>
        /// SNMP version V1
        /// </summary>
        public static int SnmpVersionV1 { get; } = 1;

        /// <summary>
        /// SNMP version V3
        /// </summary>
        public static int SnmpVersionV3 { get; } = 3;

        /// <summary>
        /// SNMP GetRequest PDU
        /// </summary>
        public static byte Pdu_GetRequest { get; } = 0xA0;

        /// <summary>
        /// SNMP syntax of a varbind the agent has no object for
        /// </summary>
        public static byte SnmpNoSuchObject { get; } = 0x80;

        /// <summary>
        /// SNMP syntax of a varbind the agent has no instance for
        /// </summary>
        public static byte SnmpNoSuchInstance { get; } = 0x81;

        /// <summary>
        /// Oid for setup permit info
        /// </summary>
        public static string OID_canNetAdptInitialSetupState { get; } = "1.3.6.1.4.1.1602.1.3.1.2.0";

        /// <summary>
        /// Oid for LAN Wireless Flag
        /// </summary>
        public static string OID_canDot11SupportInfoValidOctet { get; } = "1.3.6.1.4.1.1602.1.3.2.100.3.1.0";

        /// <summary>
        /// Oid for LAN wireless info data
        /// </summary>
        public static string OID_canDot11SupportInfoData { get; } = "1.3.6.1.4.1.1602.1.3.2.100.3.2.0";

        /// <summary>
        /// Scalar OID ending in .0, read as a single value.
        /// </summary>
        public static string OID_canWiredLANWirelessCurrentConnectMode { get; } = "1.3.6.1.4.1.1602.1.3.1.12.0";

        /// <summary>
        /// SSID
        /// </summary>
        public static string OID_canDot11InfraSSID { get; } = "1.3.6.1.4.1.1602.1.3.2.100.10.3.0";

        /// <summary>
        /// OID for network authenticate of infra
        /// </summary>
        public static string OID_canDot11InfraAuthentication { get; } = "1.3.6.1.4.1.1602.1.3.2.100.10.6.0";

        /// <summary>
        /// The infrastructure, AP mode and Wi-Fi Direct groups (100.10, 100.11 and 100.13) share
        /// the same suffixes: .3 for SSID, .5 for channel and .6 for authentication. Keep that
        /// pattern when adding a sibling OID.
        /// </summary>
        public static string OID_canDot11InfraChannel { get; } = "1.3.6.1.4.1.1602.1.3.2.100.10.5.0";

        /// <summary>
        /// Suffix .8 appears only in the infrastructure group. The AP mode and Wi-Fi Direct groups
        /// define no signal-level OID here.
        /// </summary>
        public static string OID_canDot11InfraSignalLevel { get; } = "1.3.6.1.4.1.1602.1.3.2.100.10.8.0";

        /// <summary>
        /// OID for SSID of ApMode
        /// </summary>
        public static string OID_canDot11ApmodeSSID { get; } = "1.3.6.1.4.1.1602.1.3.2.100.11.3.0";

        /// <summary>
        /// OID for network authenticate of Ap mode
        /// </summary>
        public static string OID_canDot11ApmodeAuthentication { get; } = "1.3.6.1.4.1.1602.1.3.2.100.11.6.0";

        /// <summary>
        /// AP mode group (100.11), channel at suffix .5, matching the infrastructure and Wi-Fi
        /// Direct channel OIDs.
        /// </summary>
        public static string OID_canDot11ApmodeChannel { get; } = "1.3.6.1.4.1.1602.1.3.2.100.11.5.0";

        /// <summary>
        /// OID for wifi Direct SSID
        /// </summary>
        public static string OID_canDot11DirectSSID { get; } = "1.3.6.1.4.1.1602.1.3.2.100.13.3.0";

        /// <summary>
        /// OID for network authenticate of Wifi direct
        /// </summary>
        public static string OID_canDot11DirectAuthentication { get; } = "1.3.6.1.4.1.1602.1.3.2.100.13.6.0";

        /// <summary>
        /// OID for channel of Wifi direct
        /// </summary>
        public static string OID_canDot11DirectChannel { get; } = "1.3.6.1.4.1.1602.1.3.2.100.13.5.0";

        /// <summary>
        /// Unlike the scalar OIDs above, which end in .0, these DNS and LLMNR OIDs end in .1,
        /// meaning instance 1 of a table column. The IPv4 DNS group uses 100.30, the IPv6 DNS group
        /// uses 100.40, and LLMNR uses 100.50.
        /// </summary>
        public static string OID_canWiredLANWirelessDnsInfoDnsSrvInfoState { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.30.1.2.1"; // DNS of DNS を使用 INTEGER: 0= ON /1=OFF

        /// <summary>
        /// Same table and instance as the state OID, column 4.
        /// </summary>
        public static string OID_canWiredLANWirelessDnsInfoDnsLocalHostName { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.30.1.4.1"; // ホスト名-プリンター名 (Host name (IPv4))

        /// <summary>
        /// Same table and instance, column 5.
        /// </summary>
        public static string OID_canWiredLANWirelessDnsInfoDnsDomainName { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.30.1.5.1"; // ドメイン名

        /// <summary>
        /// IPv6 counterpart in the 100.40 group. The host name and domain name use columns 8 and 9,
        /// not the 4 and 5 used for IPv4.
        /// </summary>
        public static string OID_canWiredLANWirelessDns6InfoDns6SrvInfoState { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.40.1.2.1"; // DNS &IPv6 の DNS を使用 INTEGER: 0= ON /1=OFF

        /// <summary>
        /// Column 8 of the IPv6 DNS table, instance 1.
        /// </summary>
        public static string OID_canWiredLANWirelessDns6InfoDns6LocalHostName { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.40.1.8.1"; // ホスト名-プリンター名 (Host name (IPv6))

        /// <summary>
        /// Column 9 of the IPv6 DNS table, instance 1.
        /// </summary>
        public static string OID_canWiredLANWirelessDns6InfoDns6DomainName { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.40.1.9.1"; // ドメイン名

        /// <summary>
        /// In the LLMNR group, IPv4 uses columns 2 and 3 and IPv6 uses columns 4 and 5, all with
        /// instance 1.
        /// </summary>
        public static string OID_canWiredLANWirelessLLMNRInfoLLMNRState { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.2.1"; // LLMNR ホスト名使用 INTEGER: 0= 使用しない(ON) /1= 使用する (OFF)

        /// <summary>
        /// Column 3, paired with the IPv4 LLMNR state OID.
        /// </summary>
        public static string OID_canWiredLANWirelessLLMNRInfoLLMNRHostName { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.3.1"; // LLMNR ホスト名-プリンター名

        /// <summary>
        /// Column 4, the IPv6 counterpart of the column 2 state.
        /// </summary>
        public static string OID_canWiredLANWirelessLLMNRInfoLLMNRStatev6 { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.4.1"; // IPv6 LLMNR ホスト名使用 INTEGER: 0= 使用しない(ON) /1= 使用する (OFF)

        /// <summary>
        /// Column 5, paired with the IPv6 LLMNR state OID.
        /// </summary>
        public static string OID_canWiredLANWirelessLLMNRInfoLLMNRHostNamev6 { get; } = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.5.1"; // IPv6 LLMNR ホスト名-プリンター名

        /// <summary>
        /// Oid for model name
        /// </summary>
        public static string OID_sysName { get; } = "1.3.6.1.2.1.1.5.0";

        /// <summary>
        /// Oid for printer status
        /// </summary>
        public static string OID_canMFPAlertCode { get; } = "1.3.6.1.4.1.1602.1.5.5.3.1.1.4";

        /// <summary>
        /// Oid for Device version
        /// </summary>
        public static string OID_canPdInfoProductVersion { get; } = "1.3.6.1.4.1.1602.1.1.1.4.0";

        /// <summary>
        /// Oid for service ID
        /// </summary>
        public static string OID_canServInfoModelNumber { get; } = "1.3.6.1.4.1.1602.1.2.1.4.0";

        /// <summary>
        /// Oid for Serial number
        /// </summary>
        public static string OID_prtGeneralSerialNumber { get; } = "1.3.6.1.2.1.43.5.1.1.17.1";

        /// <summary>
        /// Oid for Network interface
        /// </summary>
        public static string OID_ipAdEntIfIndex { get; } = "1.3.6.1.2.1.4.20.1.2.{0}";

        /// <summary>
        /// Oid for Mac address
        /// </summary>
        public static string OID_ifPhysAddress { get; } = "1.3.6.1.2.1.2.2.1.6.{0}";

        /// <summary>
        /// GetDeviceDataFromLanWirelessInfo. Default IfIndex
        /// </summary>
        public static uint OID_DefaultIfIndex { get; } = 1;

        /// <summary>
        /// OID for Destination
        /// </summary>
        public static string OID_ppmGeneralNaturalLanguage { get; } = "1.3.6.1.4.1.2699.1.2.1.1.1.0";

        /// <summary>
        /// Initial setup SHA algorithm
        /// </summary>
        public static int OID_InitsetupAuthSupport { get; } = 8;

        /// <summary>
        /// Single-bit mask that is tested against one octet of the auth-support data. SHA1 (0x02)
        /// and SHA2 (0x04) use different bits, so a device may report both at once.
        /// </summary>
        public static int OID_InitsetupAuthSupportFlags_SHA1 { get; } = 0x0002; // 1Octet

        /// <summary>
        /// Separate bit from the SHA1 mask, so checking one flag never hides the other.
        /// </summary>
        public static int OID_InitsetupAuthSupportFlags_SHA2 { get; } = 0x0004; // 1Octet

        /// <summary>
        /// Same bit value as OID_PlatformSpecificationsApSearchResultBSSIDSupportFlag. Apply it
        /// only to the octet that carries the reserved-setting support bit.
        /// </summary>
        public static int OID_ReservedSettingDataSupportFlag { get; } = 0x40; // ON(１)のとき、設定保全が使用可能と判定

        /// <summary>
        /// Single-bit mask, 0x04. It does not overlap the support flag (0x40), so both can be read
        /// from the same octet independently.
        /// </summary>
        public static int OID_ReservedSettingDataEnableFlag { get; } = 0x04; // ON(1)の場合に、設定保全有効と判定

        /// <summary>
        /// Highest bit of its octet, 0x80. It sits apart from the reboot flag (0x01) and the BSSID
        /// flag (0x40) defined below, so all three can be read from one byte.
        /// </summary>
        public static int OID_PlatformSpecificationsSupportFlag { get; } = 0x80; // ON(１)のとき、本OIDは使用可能と判定

        /// <summary>
        /// Lowest bit, 0x01. It does not overlap the 0x80 or 0x40 masks.
        /// </summary>
        public static int OID_PlatformSpecificationsCLSAfterRebootFlag { get; } = 0x01; // 再起動後のCLS開始要否

        /// <summary>
        /// This mask has the same value, 0x40, as OID_ReservedSettingDataSupportFlag. A mask
        /// therefore only means something together with the octet it is applied to, and it cannot
        /// be recognised by its value alone.
        /// </summary>
        public static int OID_PlatformSpecificationsApSearchResultBSSIDSupportFlag { get; } = 0x40; // OFF(０)の場合に、BSSIDで重複を判定する機器仕様

        /// <summary>
        /// The minimum-length flag (0x01) and the maximum-length flag (0x02) are different bits.
        /// Each can be set without the other.
        /// </summary>
        public static int OID_WPA3PasskeyLengthMinFlag { get; } = 0x01; // 最小文字数フラグ

        /// <summary>
        /// Separate bit from the minimum-length flag.
        /// </summary>
        public static int OID_WPA3PasskeyLengthMaxFlag { get; } = 0x02; // 最大文字数フラグ

        /// <summary>
        /// Byte positions within an octet string are zero-based, so each OID_OctetN holds N minus
        /// one. For example, OID_Octet3 is 0x02, OID_Octet25 is 0x18 (24) and OID_Octet34 is 0x21
        /// (33). Keep that offset when adding a position.
        /// </summary>
        public static int OID_Octet3 { get; } = 0x02;

        public static int OID_Octet4 { get; } = 0x03;

        public static int OID_Octet25 { get; } = 0x18;

        public static int OID_Octet29 { get; } = 0x1C;

        public static int OID_Octet30 { get; } = 0x1D;

        public static int OID_Octet31 { get; } = 0x1E;

        public static int OID_Octet32 { get; } = 0x1F;

        public static int OID_Octet33 { get; } = 0x20;

        public static int OID_Octet34 { get; } = 0x21;

        /// <summary>
        /// The two state values are 1 and 2, and neither is zero. A zero value therefore matches
        /// neither constant.
        /// </summary>
        public static int OID_NetAdptInitialSetupState_NotActive { get; } = 1;

        /// <summary>
        /// Compare this against the value read from OID_canNetAdptInitialSetupState.
        /// </summary>
        public static int OID_NetAdptInitialSetupState_Active { get; } = 2;

        /// <summary>
        /// TAG name attribute "not tag"
        /// </summary>
        public static string IvecNotTag { get; set; } = "NotTag";

        /// <summary>
        /// SubscriptionState initial string
        /// </summary>
        public static string SubScriptionStateInit { get; set; } = string.Empty;

        //IVEC 通信 API |IVEC communication API
        /// <summary>
        /// Port1Url : 読み込みバッファサイズ
        /// </summary>
        public static int PU2READ_BUFSIZE { get; } = 4096;

        /// <summary>
        /// Port1Url : リトライ毎の待ちｽﾘｰﾌﾟ時間（結果に変化がなかった場合にリトライする）
        /// </summary>
        public static int PU2READ_NOCONTENT_RETRY_WAIT { get; } = 100;

        /// <summary>
        /// Port1Url : リトライ回数 (PU2READ_NOCONTENT_RETRY_TIMEOUT)
        /// </summary>
        public static int PU2READ_NOCONTENT_RETRY_TIMEOUT { get; } = 3000;

        /// <summary>
        /// Port1Url : リトライ回数 (PU2READ_NOCONTENT_RETRY_TIMEOUT for sgs)
        /// </summary>
        public static int PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS { get; } = 20000;

        /// <summary>
        /// Port2Url : 読み込みバッファサイズ
        /// </summary>
        public static int PU3READ_BUFSIZE { get; } = 4096;

        /// <summary>
        /// Port2Url : リトライ毎の待ちｽﾘｰﾌﾟ時間（結果に変化がなかった場合にリトライする）
        /// </summary>
        public static int PU3READ_NOCONTENT_RETRY_WAIT { get; } = 100;

        /// <summary>
        /// Port2Url : リトライ回数
        /// </summary>
        public static int PU3READ_NOCONTENT_RETRY_TIMEOUT { get; } = 3000;

        /// <summary>
        /// Port2Url : リトライ回数 (sgs)
        /// </summary>
        public static int PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS { get; } = 20000;

        /// <summary>
        /// IVEC Try Count
        /// </summary>
        public static int IvecTryCount { get; } = 3;

        /// <summary>
        /// IVEC Try Count for Port2 SGS
        /// </summary>
        public static int IvecTryCountForPU2SGS { get; } = 5;

        /// <summary>
        /// IVEC Try Count for Port3 SGS
        /// </summary>
        public static int IvecTryCountForPU3SGS { get; } = 20;

        /// <summary>
        /// IVEC Wait test
        /// </summary>
        public static int IvecRetryWaitTime { get; } = 4000;

        /// <summary>
        /// IVEC Wait for SGS
        /// </summary>
        public static int IvecRetryWaitTimeForSGS { get; } = 100;

        /// <summary>
        /// IVEC Notification Error Try Count
        /// </summary>
        public static int IvecNotifyErrorTryCount { get; } = 3;

        /// <summary>
        /// Ivec Tag printer Setup for device other operation
        /// </summary>
        public static string IvecTagPrinterSetup { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup";

        /// <summary>
        /// Ivec Print Setup状態 Main Status
        /// </summary>
        public static string IvecTagMainStatus { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:main_status";

        /// <summary>
        /// ivecTagCurrentSupportCode Ivec current_support_code : support code
        /// </summary>
        public static string IvecTagCurrentSupportCode { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/ivec:current_support_code";

        /// <summary>
        /// ivecTagProcessing_status Ivec processing_status
        /// </summary>
        public static string IvecTagProcessingStatus { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status";

        /// <summary>
        /// ivecTagProcessingTotal Ivec processing_total
        /// </summary>
        public static string IvecTagProcessingTotal { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_total";

        /// <summary>
        /// ivecTagProcessingRemain Ivec processing_remain
        /// </summary>
        public static string IvecTagProcessingRemain { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_remain";

        /// <summary>
        /// ivecTagProcessingUnit Ivec processing_unit
        /// </summary>
        public static string IvecTagProcessingUnit { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_unit";

        /// <summary>
        /// Print Setup状態 Inkタグ
        /// </summary>
        public static string IvecTagInk { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink";

        /// <summary>
        /// Print Setup状態 Ink Colorタグ
        /// </summary>
        public static string IvecTagInkColor { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:color";

        /// <summary>
        /// Print Setup状態 Ink Statusタグ
        /// </summary>
        public static string IvecTagInkStatus { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:status";

        /// <summary>
        /// Print Setup状態 Inkのorderタグ
        /// </summary>
        public static string IvecTagInkOrder { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:order";

        /// <summary>
        /// Ivec Tag Support Param for request 'webcmd'
        /// </summary>
        public static string IvecTagSupportParam { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:support_param";

        /// <summary>
        /// Ivec Tag pdr for request 'print'
        /// </summary>
        public static string IvecTagPDR { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/vcn:pdr";

        /// <summary>
        /// Ivec Tag initialsetupmode for request 'print'
        /// </summary>
        public static string IvecTagInitialSetupMode { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/vcn:isu";

        /// <summary>
        /// Ivec Copy support code. When response code is spad, we can get the current_support_code from root.
        /// </summary>
        public static string IvecTagCurrentSupportCode_Print { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/ivec:current_support_code";

        /// <summary>
        /// Ivec Tag auto printer rom update for read
        /// </summary>
        public static string IvecTagAutoPrinterRomUpdate { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:auto_printer_rom_update";

        /// <summary>
        /// Ivec Tag printer subscription status for read
        /// </summary>
        public static string IvecTagSubscriptionState { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_subscription_status";

        /// <summary>
        /// Process communication name:type
        /// </summary>
        public static string ProcessCommType { get; } = "type";

        /// <summary>
        /// Process communication name:api
        /// </summary>
        public static string ProcessCommApi { get; } = "api";

        /// <summary>
        /// Process communication name:return
        /// </summary>
        public static string ProcessCommReturn { get; } = "return";

        /// <summary>
        /// Process communication name:params
        /// </summary>
        public static string ProcessCommParams { get; } = "params";

        /// <summary>
        /// Process communication name:generic
        /// </summary>
        public static string ProcessCommGenericType { get; } = "generic";

        /// <summary>
        /// Process communication name:end
        /// </summary>
        public static string ProcessCommEnd { get; } = "end";

        /// <summary>
        /// Pipe byte array size
        /// </summary>
        public static int PipeMaxBufferSize { get; } = 4096;

        /// <summary>
        /// Ivec Tag auto printer rom update arg
        /// </summary>
        public static string IvecTagParamAutoPrinterRomUpdate { get; } = "auto_printer_rom_update";

        /// <summary>
        /// Api args delimiters by parsing UTF8 split.
        /// </summary>
        public static IEnumerable<string> ApiArgsDelimiters { get; } = new[] {",", ":"};

        /// <summary>
        /// Timeout 30 Seconds (in milli seconds) of an Network Stream
        /// </summary>
        public static int TimeoutForPipeConnection { get; } = 30000;

        /// <summary>
        /// Timeout 300 Seconds (in milli seconds) of an Read Stream
        /// </summary>
        public static int TimeoutForReadStream { get; } = 30 * 10000;

        /// <summary>
        /// Infinite timeout of an Read Stream.
        /// </summary>
        public static int TimeoutInfiniteForReadStream { get; } = 0;

        /// <summary>
        /// Setup helper ap ID of app.xml
        /// </summary>
        public static string SetupHelperAppID { get; } = "NSPH";

        /// <summary>
        /// URL of app.xml contains ePM MS list.
        /// </summary>
        public static string EPMasterSetupAppXMLURL { get; } =
            @"http://downloads.vendor.example/rmds/ij/ijs/app/epms/win/en/app.xml";

        /// <summary>
        ///  protocol name for printers and scanners screen
        /// </summary>
        internal static string PrintersScannersScheme { get; } = @"ms-settings:printers";

        /// <summary>
        /// protocol name for location service PC settings sceen.
        /// </summary>
        internal static string LocationServiceScheme { get; } = @"ms-settings:privacy-location";

        /// <summary>
        ///CLS Connection ID serial
        /// </summary>
        internal static string ClsSerialSetup { get; } = "Setup";

        /// <summary>
        /// CLS SSID delimiter
        /// </summary>
        internal static char[] ClsSsidDelimiter { get; } = {'_'};

        /// <summary>
        /// Manufacturer string
        /// </summary>
        internal static string ManufactureStr { get; } = "Vendor";

        /// <summary>
        /// The contents.xml path relative execute location
        /// </summary>
        internal static string ContentsXMLRelativePath { get; } = "contents.xml";

        /// <summary>
        /// The Contents xmlns namespace
        /// </summary>
        internal static XNamespace ContentsXMLNameSpace { get; } =
            "http://www.vendor.example/ns/smartgs/common";

        /// <summary>
        /// The strings xml path relative execute location
        /// </summary>
        internal static string StringXMLRelativePathBase { get; } = @"strings\{0}.xml";

        /// <summary>
        /// The String xmlns namespace
        /// </summary>
        internal static XNamespace StringXMLNameSpace { get; } =
            "http://www.vendor.example/ns/smartgs/string";

        /// <summary>
        /// Ivec Sgs TZ contents time format
        /// </summary>
        internal static string SmartGSTimeSettingFormatStr { get; } = "yyyyMMddHHmmss";

        /// <summary>
        /// SmartGS lower version
        /// </summary>
        internal static int SmartGSLowerVersion { get; } = 1;

        /// <summary>
        /// SmartGS upper version
        /// </summary>
        internal static int SmartGSUpperVersion { get; } = 2;

        //Common IVEC TAG name

        /// <summary>
        /// Ivec1 function name (setconfigurationresponse etc...)
        /// </summary>
        internal static string IvecTagIjOperation { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:ijoperation";

        /// <summary>
        /// Ivec1 function name (setconfigurationresponse etc...)
        /// IVE1 SetconfigurationWithoutJobResponseOperation function cmd/
        /// ivec:contents/ivec:param_set servicetype=device/vcn:ijoperation
        /// </summary>
        internal static string IvecSetConfigurationWithoutStartJobResponseOperation { get; } =
            "SetConfigurationWithoutStartJobResponse";

        /// <summary>
        /// Ivec1 ijresponse tag
        /// </summary>
        internal static string IvecTagIjResponse { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:ijresponse";

        /// <summary>
        /// IVEC1 Startjob
        /// </summary>
        internal static string IvecFormatStartJob { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\">"}{"<ivec:contents>"}{"<ivec:operation>StartJob</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"<ivec:jobID>00000002</ivec:jobID>"}{"<ivec:bidi>1</ivec:bidi>"}{"</ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// IVEC1 Endjob
        /// </summary>
        internal static string IvecFormatEndJob { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\">"}{"<ivec:contents>"}{"<ivec:operation>EndJob</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"<ivec:jobID>{1}</ivec:jobID>"}{"</ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// IVEC1 GetStatus
        /// </summary>
        internal static string IvecFormatGetStatus { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\">"}{"<ivec:contents>"}{"<ivec:operation>GetStatus</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"</ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// Ivec1 getcapability
        /// </summary>
        internal static string IvecFormatGetCapability { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\">"}{"<ivec:contents>"}{"<ivec:operation>GetCapability</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"</ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// Ivec1 GetConfiguration
        /// </summary>
        internal static string IvecFormatGetConfiguration { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\">"}{"<ivec:contents>"}{"<ivec:operation>GetConfiguration</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"</ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// Ivec1 SetConfiguration
        /// </summary>
        internal static string IvecFormatSetConfiguration { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\""}{" xmlns:vcn=\"http://www.vendor.example/ns/cmd/2008/07/vendor/\">"}{"<ivec:contents>"}{"<ivec:operation>SetConfiguration</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"<ivec:jobID>{1}</ivec:jobID>"}{"<vcn:{2}>{3}</vcn:{2}></ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// Ivec_setconfigurationwithoutstartjob
        /// </summary>
        internal static string IvecFormatSetConfigurationWithoutStartJob { get; } =
            $"{"<?xml version=\"1.0\" encoding=\"utf-8\" ?>"}{"<cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\""}{" xmlns:vcn=\"http://www.vendor.example/ns/cmd/2008/07/vendor/\">"}{"<ivec:contents>"}{"<ivec:operation>VendorCmd</ivec:operation>"}{"<ivec:param_set servicetype=\"{0}\">"}{"<vcn:ijoperation>SetConfigurationWithoutStartJob</vcn:ijoperation>"}{"<vcn:printer_setup>"}{"<vcn:main_status>{1}</vcn:main_status>"}{"<vcn:support_param>{2}</vcn:support_param>"}{"<ivec:current_support_code>{3}</ivec:current_support_code>"}{"</vcn:printer_setup>"}{"</ivec:param_set>"}{"</ivec:contents>"}{"</cmd>"}";

        /// <summary>
        /// IVEC1 operation
        /// </summary>
        internal static string IvecTagDeviceOperation { get; } = "cmd/ivec:contents/ivec:operation";

        /// <summary>
        /// IVEC1 response
        /// </summary>
        internal static string IvecTagDeviceResponse { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"{0}\"/ivec:response";

        /// <summary>
        /// IVEC1 response success
        /// </summary>
        internal static string IvecResponseParamSuccess { get; } = "OK";

        /// <summary>
        /// IVEC1 job id response
        /// </summary>
        internal static string IvecTagDeviceJobID { get; } =
            "cmd/ivec:contents/ivec:param_set servicetype=\"{0}\"/ivec:jobID";

        /// <summary>
        /// IVEC1 service type(print)
        /// </summary>
        internal static string IvecServiceType_Print { get; } = "print";

        /// <summary>
        /// IVEC1 service type(device)
        /// </summary>
        internal static string IvecServiceType_Device { get; } = "device";

        /// <summary>
        /// Ivec1 APR parameter attribute
        /// </summary>
        internal static string IvecTagName_AutoRomUpdate { get; } = "auto_printer_rom_update";

        /// <summary>
        /// Ivec_getconfiguration auto printer ROM update NOT SET
        /// </summary>
        internal static string IvecTagParam_AutoRomUpdate_NotSet { get; } = "not_set";

        /// <summary>
        /// Ivec1 APR parameter Value ON
        /// </summary>
        internal static string IvecTagParam_AutoRomUpdate_ON { get; } = "ON";

        /// <summary>
        /// 3-2 APR parameter Value OFF
        /// </summary>
        internal static string IvecTagParam_AutoRomUpdate_OFF { get; } = "OFF";

        /// <summary>
        /// 4 SubscriptionState  active
        /// </summary>
        internal static string IvecTagParam_SubScription_Active { get; } = "active";

        /// <summary>
        /// 4 SubscriptionState  inactive
        /// </summary>
        internal static string IvecTagParam_SubScription_Inactive { get; } = "inactive";

        /// <summary>
        /// PDR parameter Value Initial
        /// </summary>
        internal static string IvecTagParam_InitialSetup_Initial { get; } = "1";

        /// <summary>
        /// PDR parameter Value Not Initial
        /// </summary>
        internal static string IvecTagParam_InitialSetup_NotInitial { get; } = "0";

        /// <summary>
        /// Ivec1 CUI reference URI CUI2 string
        /// </summary>
        internal static string CnmpuUrlControl { get; } = "/vendor/ij/command2/port1";

        /// <summary>
        /// Sample GetStatus response data
        /// </summary>
        internal static string TestIvecData { get; } =
            "<?xml version=\"1.0\" encoding=\"utf-8\" ?><cmd xmlns:ivec=\"http://www.vendor.example/ns/cmd/2008/07/common/\"xmlns:vcn=\"http://www.vendor.example/ns/cmd/2008/07/vendor/\"><ivec:contents><ivec:operation>GetStatusResponse</ivec:operation><ivec:param_set servicetype=\"device\"><ivec:response>OK</ivec:response><ivec:response_detail/><vcn:printer_setup><vcn:main_status>processing_registration</vcn:main_status><vcn:support_param>cancel</vcn:support_param><vcn:sub_status><ivec:current_support_code/><vcn:processing_status><vcn:processing_total>240</vcn:processing_total><vcn:processing_remain>240</vcn:processing_remain><vcn:processing_unit>second</vcn:processing_unit></vcn:processing_status></vcn:sub_status><ivec:marker_info><ivec:ink><ivec:color>M</ivec:color><ivec:status>set_ok</ivec:status><ivec:order>1</ivec:order></ivec:ink><ivec:ink><ivec:color>BK</ivec:color><ivec:status>set_error</ivec:status><ivec:order>2</ivec:order></ivec:ink><ivec:ink><ivec:color>Y</ivec:color><ivec:status>set_error</ivec:status><ivec:order>3</ivec:order></ivec:ink><ivec:ink><ivec:color>PGBK</ivec:color><ivec:status>set_ok</ivec:status><ivec:order>4</ivec:order></ivec:ink><ivec:ink><ivec:color>C</ivec:color><ivec:status>set_ok</ivec:status><ivec:order>5</ivec:order></ivec:ink></ivec:marker_info></vcn:printer_setup><vcn:eid><vcn:url_id>00</vcn:url_id><vcn:redirect_url><![CDATA[http://redirect.example/rd.cgi?FNC=RUI_EID2&RES=1&DEV=TS7430+series&CNM_SEP=0&mdl=TS7430+series&low=0&out=18&ac=0&srcmdl=6&resid=JP&hriid=3&snma=Njg0NTNmMDg=.GLF2PHPWmJbh8YXEbNf-dA==&wsrv=-1&inkmdl1=BCI-381%3CM%3E&inkmdl2=BCI-381%3CBK%3E&inkmdl3=BCI-381XL%3CY%3E&inkmdl4=BCI-380XL%3CPGBK%3E&inkmdl5=BCI-381%3CC%3E]]></vcn:redirect_url></vcn:eid><ivec:network_interface><ivec:interface_set id=\"wireless0\"><vcn:communication_method><vcn:item>infrastructure_mode</vcn:item></vcn:communication_method><ivec:ip><ivec:hwaddress><![CDATA[74:38:B7:03:79:DA]]></ivec:hwaddress></ivec:ip></ivec:interface_set><ivec:interface_set id=\"wireless1\"><vcn:communication_method><vcn:item>access_point_mode</vcn:item><vcn:item>wi_fi_direct_mode</vcn:item></vcn:communication_method><ivec:ip><ivec:hwaddress><![CDATA[76:38:B7:03:79:DA]]></ivec:hwaddress></ivec:ip></ivec:interface_set><ivec:interface_set id=\"bluetooth0\"><vcn:communication_method/><ivec:ip><ivec:hwaddress><![CDATA[74:BF:C0:E8:0D:BF]]></ivec:hwaddress></ivec:ip></ivec:interface_set></ivec:network_interface><vcn:total_paper_num physicalinputbin=\"inputbin_p1\">126</vcn:total_paper_num><vcn:total_paper_num physicalinputbin=\"inputbin_p2\">136</vcn:total_paper_num><vcn:ink_replacement_count color=\"M\">5</vcn:ink_replacement_count><vcn:ink_replacement_count color=\"BK\">5</vcn:ink_replacement_count><vcn:ink_replacement_count color=\"Y\">3</vcn:ink_replacement_count><vcn:ink_replacement_count color=\"PGBK\">2</vcn:ink_replacement_count><vcn:ink_replacement_count color=\"C\">4</vcn:ink_replacement_count><vcn:genuineink_replacement_count color=\"M\">5</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=\"BK\">5</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=\"Y\">3</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=\"PGBK\">2</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=\"C\">4</vcn:genuineink_replacement_count><vcn:head_replacement_count>1</vcn:head_replacement_count></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// WPA3 password minimum length default
        /// </summary>
        internal static int WPA3PasswordLengthMinDefault { get; } = 1;

        /// <summary>
        /// WPA3 password maximum length default
        /// </summary>
        internal static int WPA3PasswordLengthMaxDefault { get; } = 127;
    }
}
