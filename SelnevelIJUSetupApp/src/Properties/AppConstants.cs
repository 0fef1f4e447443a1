using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Windows.Storage;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.View.Properties;
using Selnevel.IJ.MSetup.WPF.View.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.Utility.Properties;
using System.Text;
using Selnevel.IJ.USetup.App;
using System.Linq;
using Selnevel.IJ.Common.App.Properties;
using static Selnevel.IJ.USetup.App.Properties.NativeMethods;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.USetup.App.Properties;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// This class provides for functions with a constant value (String or Int).
    /// </summary>
    internal class AppConstants : IUSetupViewConstants, IViewConstants,
        IUSetupViewModelConstants, IViewModelConstants,
        IUSetupAppModelConstants, IAppModelConstants,
        ICommonViewConstants, IUtilityConstants
    {
        #region Fields

        /// <summary>
        /// List of unsupported devices required when launching USetup
        /// </summary>
        private readonly List<string> ijUnsupportedDevIDList = AppSettingHandler.GetIJUnsupportDeviceListFromJson();

        /// <summary>
        /// List of EP supported devices required when launching USetup
        /// </summary>
        private readonly List<string> epSupportedDevIDList = AppSettingHandler.GetEPSupportDeviceListFromJson();

        #endregion Fields

        #region Internal Properties (Internal constant)


        /// <summary>
        /// filename CP to US
        /// </summary>
        internal static string CPToUSFileName { get; } = "CPtoUS.json";

        /// <summary>
        /// filename EPM to US
        /// </summary>
        internal static string EPMToUSFileName { get; } = "EPMtoUS.json";

        /// <summary>
        /// EXE mode normal
        /// </summary>
        internal static string EXEMODE_NORMAL { get; } = "/U";

        /// <summary>
        /// EXE mode capture
        /// </summary>
        internal static string EXEMODE_CAPTURE { get; } = "/CAPTURE";

        /// <summary>
        /// EXE mode logmeassure
        /// </summary>
        internal static string EXEMODE_SETTING { get; } = "/SETTING";

        /// <summary>
        /// EXE mode Debug
        /// </summary>
        internal static string EXEMODE_DEBUG { get; } = "/DEBUG";

        /// <summary>
        /// EXE mode ALM sample
        /// </summary>
        internal static string EXEMODE_ALMSAMPLE { get; } = "/ALMSAMPLE";

        /// <summary>
        /// EXE parameter integrationfoldername
        /// </summary>
        internal static string EXEPARAM_INTEGRATIONFOLDERNAME { get; } = "/INTEGRATIONFOLDERNAME";

        /// <summary>
        /// mode value for EXE parameter normal
        /// </summary>
        internal static string EXEPARAM_MODE_VALUE_NORMAL { get; } = "NORMAL";

        /// <summary>
        /// mode value for EXE parameter SMODE
        /// </summary>
        internal static string EXEPARAM_MODE_VALUE_SMODE { get; } = "SMODE";

        /// <summary>
        /// OS architecture for EXE parameter x86x64
        /// </summary>
        internal static string EXEPARAM_ARCH_VALUE_X86X64 { get; } = "x86-x64";

        /// <summary>
        /// OS architecture for EXE parameter ARM64
        /// </summary>
        internal static string EXEPARAM_ARCH_VALUE_ARM64 { get; } = "ARM64";

        /// <summary>
        /// user account type for EXE parameter admin
        /// </summary>
        internal static string EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN { get; } = "ADMIN";

        /// <summary>
        /// user account type for EXE parameter standard
        /// </summary>
        internal static string EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD { get; } = "STANDARD";

        /// <summary>
        /// printer type supported by EXE parameter ij (Inkjet printer)
        /// </summary>
        internal static string EXEPARAM_CLSPRINTERTYPE_VALUE_IJ { get; } = "IJ";

        /// <summary>
        /// printer type supported by EXE parameter EP (Everywhere printer)
        /// </summary>
        internal static string EXEPARAM_CLSPRINTERTYPE_VALUE_EP { get; } = "EP";

        /// <summary>
        /// caller(Integration client) information which is EP after C&S detect USetup is executed 
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_CLSDETECT { get; } = "CLSDetect";

        /// <summary>
        /// caller(Integration client) information which is EP after C&S detect USetup is executed 
        /// It is special caller information to distinguish for other.
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_CLSDETECTFORWFCA { get; } = "CLSDetectForWFCA";

        /// <summary>
        /// caller(Integration client) information which is EP after Navigation menu USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_NAVIGATIONMENU { get; } = "NavigationMenu";

        /// <summary>
        /// caller(Integration client) information which is EP after other than C&S detect USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_PRINTERLIST { get; } = "PrinterList";

        /// <summary>
        /// caller(Integration client) information which is EP after welcome page(USIJ) USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_WELCOME { get; } = "Welcome";

        /// <summary>
        /// caller(Integration client) information which is EP after welcome page(USIJ) USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_WELCOMEPRINTEREXIST { get; } = "WelcomePrinterExist";

        /// <summary>
        /// caller(Integration client) information which is EP after welcome page(USIJ) USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_WELCOMENOTSETUP { get; } = "WelcomeNotSetup";

        /// <summary>
        /// caller(Integration client) information which is EP after simple start USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_SIMPLE { get; } = "Simple";

        /// <summary>
        /// caller(Integration client) information which is EP after simple start USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_SIMPLEPRINTEREXIST { get; } = "SimplePrinterExist";

        /// <summary>
        /// caller(Integration client) information which is EP after simple start USetup is executed
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_SIMPLENOTSETUP { get; } = "SimpleNotSetup";

        /// <summary>
        /// caller(Integration client) information which is US after Executed Eazy Start
        /// </summary>
        internal static string EXEPARAM_LAUNCHFROM_VALUE_TOP { get; } = "Top";

        /// <summary>
        /// LogoutListener parameter
        /// </summary>
        internal static string EXEPARAM_LOGOUT_LISTENER { get; } = "/LOGOUT";

        /// <summary>
        /// ALM mode
        /// </summary>
        internal static string EXEPARAM_ALMMODE { get; } = "/ALM";

        /// <summary>
        /// GA mode
        /// </summary>
        internal static string EXEPARAM_GAMODE { get; } = "/GA";

        /// <summary>
        /// GA mode value for EXE parameter FILE
        /// </summary>
        internal static string EXEPARAM_GAMODE_VALUE_FILE { get; } = "FILE";

        /// <summary>
        /// GA mode value for EXE parameter SEND
        /// </summary>
        internal static string EXEPARAM_GAMODE_VALUE_SEND { get; } = "SEND";

        /// <summary>
        /// GA mode value for EXE parameter NONE
        /// </summary>
        internal static string EXEPARAM_GAMODE_VALUE_NONE { get; } = "NONE";

        /// <summary>
        /// GA mode value for EXE parameter SENDDEBUG
        /// </summary>
        internal static string EXEPARAM_GAMODE_VALUE_SENDDEBUG { get; } = "SENDDEBUG";

        /// <summary>
        /// OfflineMode EXE parameter
        /// </summary>
        internal static string EXEPARAM_OFFLINEPATH_IN { get; } = "/OFFLINEPATH";

        /// <summary>
        /// OfflineMode EXE parameter
        /// </summary>
        internal static string EXEPARAM_OFFLINEMODE { get; } = "/OFFLINEMODE";

        /// <summary>
        /// Change timeout value for connecting printer
        /// </summary>
        internal static string EXEPARAM_CHANGETIMEOUT { get; } = "/CHANGETIMEOUT";

        /// <summary>
        /// SmartGS desktop mode
        /// </summary>
        internal static string EXEPARAM_SMARTGSDESKTOPMODE { get; } = "/SGSDESKTOPMODE";

        /// <summary>
        /// Change supported device for captureMode
        /// </summary>
        internal static string EXEPARAM_CHANGESUPPORTEDDEVICE { get; } = "/CHANGESUPPORTEDDEVICE";

        /// <summary>
        /// TsharkAdapterName EXE parameter
        /// </summary>
        internal static string EXEPARAM_TSHARK_ADAPTERNAME { get; } = "/TSHARKADAPTERNAME";

        /// <summary>
        /// TsharkArgs EXE parameter
        /// </summary>
        internal static string EXEPARAM_TSHARK_ARGS { get; } = "/TSHARKARGS";

        /// <summary>
        /// TsharkPath EXE parameter
        /// </summary>
        internal static string EXEPARAM_TSHARK_PATH { get; } = "/TSHARKPATH";

        /// <summary>
        /// "/DEFAULT" Setting file Value 
        /// </summary>
        internal static string EXEPARAM_DEFAULT { get; } = "/DEFAULT";

        #endregion Internal Properties (Internal constant)

        #region Internal Properties (OtherLayer Internal constant)

        /// <summary>
        /// coordinately with IntegrationClient
        /// </summary>
        /// <remarks>
        /// Do not sort
        /// </remarks>
        internal static string PROTOCOL_EXEPARAM_SUSPEND { get; } = "/SUSPEND";
        /// <summary>
        /// coordinately with IntegrationClient
        /// </summary>
        /// <remarks>
        /// Do not sort
        /// </remarks>
        internal static string PROTOCOL_EXEPARAM_RETURN { get; } = "/U";
        /// <summary>
        /// coordinately with IntegrationClient
        /// </summary>
        /// <remarks>
        /// Do not sort
        /// </remarks>
        internal static string PROTOCOL_EXEPARAM_INTEGRATIONFOLDERNAME { get; } = "/INTEGRATIONFOLDERNAME";
        /// <summary>
        /// EXE parameter value for IPV4(IK572610)
        /// </summary>
        internal static string LAUNCH_EPMPARAM_IPTYPE_VALUE_IPV4 { get; } = "IPV4";
        /// <summary>
        /// EXE parameter value for IPV6(IK572610)
        /// </summary>
        internal static string LAUNCH_EPMPARAM_IPTYPE_VALUE_IPV6 { get; } = "IPV6";
        /// <summary>
        /// EXE parameter value for DNS hostname(IK902598)
        /// </summary>
        internal static string LAUNCH_EPMPARAM_IPTYPE_VALUE_HOSTNAME { get; } = "HOST";

        /// <summary>
        /// Protocol parameter value result result(EPMtoUS)
        /// </summary>
        internal static string EPMPARAM_SETUPRESULT_VALUE_SUCCESS { get; } = "SUCCESS";
        /// <summary>
        /// Protocol parameter value result result(EPMtoUS)
        /// </summary>
        internal static string EPMPARAM_SETUPRESULT_VALUE_FAIL { get; } = "FAIL";
        /// <summary>
        /// Protocol parameter value result resultFailDetail(EPMtoUS)
        /// </summary>
        internal static string EPMPARAM_FAILDETAIL_VALUE_LOWRESOLUTION { get; } = "LOWRESOLUTION";
        /// <summary>
        /// Protocol parameter value result resultFailDetail(EPMtoUS)
        /// </summary>
        internal static string EPMPARAM_FAILDETAIL_VALUE_UNSUPPORTOS { get; } = "UNSUPPORTOS";
        /// <summary>
        /// Protocol parameter value result resultFailDetail(EPMtoUS)
        /// </summary>
        internal static string EPMPARAM_FAILDETAIL_VALUE_PARAMERROR { get; } = "PARAMERROR";
        /// <summary>
        /// Protocol parameter value result resultFailDetail(EPMtoUS)
        /// </summary>
        internal static string EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL { get; } = "SETUPFAIL";

        #endregion Internal Properties (OtherLayer Internal constant)

        #region Public Properties (Tracking event)

        /// <summary>
        /// Tracking event names. The value is what gets recorded, and property names do not always
        /// match it, so trace an event by its string value.
        /// </summary>
        public string Eventname_pageview { get; } = "page_view";

        public string Eventname_popupview { get; } = "popup_view";

        public string Eventname_dialogview { get; } = "dialog_view";

        public string Eventname_setupbegin { get; } = "setup_begin";

        public string Eventname_setupsuccess { get; } = "setup_success";

        public string Eventname_setupend { get; } = "setup_end";

        public string Eventname_cls_start { get; } = "cls_start";

        public string Eventname_cls_success { get; } = "cls_success";

        public string Eventname_cls_ssidselect { get; } = "cls_ssidselect";

        public string Eventname_cls_ssidselectskip { get; } = "cls_ssidselectskip";

        public string Eventname_cls_failed { get; } = "cls_failed";

        public string Eventname_cls_inputpass { get; } = "cls_inputpass";

        public string Eventname_cls_inputpassskip { get; } = "cls_inputpassskip";

        public string Eventname_eir_install { get; } = "eir_install";

        public string Eventname_error_log1 { get; } = "error_log1";

        /// <summary>
        /// The property name and the value differ here: this event is recorded as
        /// "sgs_target_check", not "sgs_check".
        /// </summary>
        public string Eventname_sgs_check { get; } = "sgs_target_check";

        public string Eventname_sgs_execute { get; } = "sgs_execute";

        public string Eventname_sgs_start { get; } = "sgs_start";

        public string Eventname_sgs_complete { get; } = "sgs_complete";

        public string Eventname_sgs_appclose { get; } = "sgs_appclose";

        public string Eventname_sgs_error_with_contents { get; } = "sgs_error_with_contents";

        public string Eventname_sgs_error_without_contents { get; } = "sgs_error_without_contents";

        public string Eventname_sgs_web_manual_show { get; } = "sgs_web_manual_show";

        public string Eventname_sgs_connection_error_show { get; } = "sgs_connection_error_show";

        public string Eventname_sgs_web_gs_show { get; } = "sgs_web_gs_show";

        public string Eventname_sgs_error_contents_download { get; } = "sgs_error_contents_download";

        public string Eventname_sgs_status { get; } = "sgs_status";

        public string Eventname_cls_change_ssid_start { get; } = "cls_change_ssid_start";

        public string Eventname_cls_auto_pw_connect_check { get; } = "cls_auto_pw_connect_check";

        public string Eventname_detect_target_cls_printer_result { get; } = "detect_target_cls_printer_result";

        public string Eventname_setup_share_agreement { get; } = "setup_share_agreement";

        public string Eventname_ep_printer_detect { get; } = "ep_printer_detect";

        public string Eventname_location_access_denied { get; } = "location_access_denied";

        public string Eventname_unsupport_printer_detect { get; } = "unsupport_printer_detect";

        public string Eventname_wireless_nic_state { get; } = "wireless_nic_state";

        public string Eventname_cls_select_ssid_check { get; } = "cls_select_ssid_check";

        public string Eventname_driver_install_nw { get; } = "driver_install_nw";

        public string Eventname_driver_install_usb { get; } = "driver_install_usb";

        public string Eventname_driver_install_error { get; } = "driver_install_error";

        public string Eventname_sub_activation_status { get; } = "sub_activation_status";

        public string Eventname_download_failed { get; } = "download_failed";

        public string Eventname_cls_ap_search_by_printer { get; } = "cls_ap_search_by_printer";

        public string Eventname_cls_get_password_from_profile { get; } = "cls_get_password_from_profile";

        public string Eventname_printer_search_result { get; } = "printer_search_result";

        /// <summary>
        /// These two are parameter keys attached to events, not event names, though they sit among
        /// them.
        /// </summary>
        public string EventParam_result { get; } = "result";

        public string EventParam_detail { get; } = "detail";

        public string Eventname_search_result_list { get; } = "search_result_list";

        public string Eventname_epmastersetup_execute_result { get; } = "epmastersetup_execute_result";

        public string Eventname_epmastersetup_fail { get; } = "epmastersetup_fail";

        #endregion Public Properties (Tracking event)

        #region Public Properties

        /// <summary>
        ///  USetup UriFormat
        /// </summary>
        internal static string AppUriName { get; } = "selnevel-winportalapp";

        /// <summary>
        /// Gets the unsupported devices ([base model name]_[language]).
        /// </summary>
        /// <value>
        /// The unsupported devices.
        /// </value>
        public List<string> UnsupportedDeviceIDList
        {
            // Returns the field itself, not a copy. A caller that edits the list changes what
            // every later read sees for the life of this instance.
            get
            {
                // Count is read without a null check, so the JSON loader must return a list, even
                // an empty one. A null would make every read throw here.
                CrossModelHandler.TraceLog(string.Format("UnSupportedDeviceListCount is {0}", ijUnsupportedDevIDList.Count));
                return ijUnsupportedDevIDList;
            }
        }

        /// <summary>
        /// Gets the EP Support device list.
        /// </summary>
        /// <value>
        /// ep supported device list
        /// </value>
        public List<string> EPSupportedDeviceIDList
        {
            // Same contract as UnsupportedDeviceIDList: the field is returned directly and must
            // not be null.
            get
            {
                CrossModelHandler.TraceLog(string.Format("EPSupportedDeviceListCount is {0}", epSupportedDevIDList.Count));
                return epSupportedDevIDList;
            }
        }

        /// <summary>
        /// Application Name to Block Multiple execute file startup
        /// </summary>
        internal static string AppNameForBlockMultipleExe { get; } = "UluruSetup";

        /// <summary>
        /// Gets the download folder.
        /// </summary>
        /// <value>
        /// The download folder.
        /// </value>
        public string DOWNLOAD_FOLDER { get { return ApplicationFolder; } }

        /// <summary>
        /// Community name cache file path
        /// </summary>
        public string CommunityNameStoreLocationIndicateFilePath
        {
            // Resolves against the folder of the running executable, not the working directory.
            get
            {
                // The subfolder follows process bitness, not OS bitness, so a 32-bit process on
                // 64-bit Windows reads from x86.
                if (Environment.Is64BitProcess)
                {
                    return Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), @"x64\cnwidcn.ini");
                }
                else
                {
                    return Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), @"x86\cnwidcn.ini");
                }
            }

        }

        /// <summary>
        /// application version string
        /// </summary>
        public string AppVersionString { get { return AppSettings.AppVersion ?? "UnknownVersion"; } }

        /// <summary>
        /// get log output path
        /// </summary>
        public string LogOutPath
        {
            get
            {
                // Non-development builds get an empty string, not null, so callers must treat
                // empty as "no log output".
                if (!AppSettingHandler.IsDevelopmentVersion)
                {
                    return string.Empty;
                }
                // Reading this resolves ApplicationFolder, which creates the folder on disk if it
                // is absent.
                return LogOutputPath;
            }
        }

        /// <summary>
        /// get IsDevelopmentVersion
        /// </summary>
        public bool IsDevelopmentVersion
        {
            get
            {
                // Forwards the same static flag that gates LogOutPath, so the two always agree.
                return Selnevel.IJ.USetup.App.AppSettingHandler.IsDevelopmentVersion;
            }
        }

        /// <summary>
        /// IgnoreAppList
        /// </summary>
        public IReadOnlyList<string> IgnoreAppList
        {
            get
            {
                // A new list is built on every read, so callers may modify it without affecting
                // later reads, and the printer type is checked again each time.
                List<string> list = new List<string>() { AWI_APPID, EIR_APPID };

                // Example: for IJ the result is {"AWI_", "EIR_"}; for EP it is {"AWI_", "EIR_",
                // "EXSP"}.
                if (AppSettings.CLSPrinterType == PrinterType.EP)
                {
                    list.Add(ESP_APPID);
                }

                return list;
            }
        }

        /// <summary>
        /// Gets the EPM to US file name.
        /// For BoF-Layer.
        /// </summary>
        /// <value>
        /// The ep m to US file name.
        /// </value>
        public string EPMToUSFileNameForOtherLayer { get { return EPMToUSFileName ?? string.Empty; } }

        /// <summary>
        /// Gets the local state folder.
        /// For BoF-Layer.
        /// </summary>
        /// <value>
        /// The local state folder.
        /// </value>
        public string LocalStateFolderForOtherLayer { get { return LocalStateFolder ?? string.Empty; } }

        /// <summary>
        /// Gets the application folder.
        /// For BoF-Layer.
        /// </summary>
        /// <value>
        /// The application folder.
        /// </value>
        public string ApplicationFolderForOtherLayer { get { return ApplicationFolder ?? string.Empty; } }

        /// <summary>
        /// Gets EPMPARAM_SETUPRESULT_VALUE_SUCCESS.
        /// For BoF-Layer.
        /// </summary>
        /// <value>
        /// The epmparam setupresult value success.
        /// </value>
        public string EPMPARAM_SETUPRESULT_VALUE_SUCCESS_OTHERLAYER { get { return EPMPARAM_SETUPRESULT_VALUE_SUCCESS ?? string.Empty; } }

        /// <summary>
        /// Gets EPMPARAM_SETUPRESULT_VALUE_FAIL.
        /// For BoF-Layer.
        /// </summary>
        /// <value>
        /// The epmparam setupresult value fail.
        /// </value>
        public string EPMPARAM_SETUPRESULT_VALUE_FAIL_OTHERLAYER { get { return EPMPARAM_SETUPRESULT_VALUE_FAIL ?? string.Empty; } }

        /// <summary>
        /// Gets EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL.
        /// For BoF-Layer.
        /// </summary>
        /// <value>
        /// The epmparam faildetail value setupfail.
        /// </value>
        public string EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL_OTHERLAYER { get { return EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL ?? string.Empty; } }

        /// <summary>
        /// Gets whether it has MSIX package ID
        /// </summary>
        /// <value>
        /// Whether it has MSIX package ID
        /// </value>
        public bool HasPackageIDForOtherLayer { get { return HasPackageID(); } }

        /// <summary>
        /// Like the other app IDs in this class, each entry is exactly four characters, with
        /// shorter names padded by underscores.
        /// </summary>
        public IReadOnlyList<string> RequiredAppList { get; } = new List<string> { "MD__", "PD__", "PD68" };

        /// <summary>
        /// Counterpart of CPToUSFileName for the opposite direction.
        /// </summary>
        public string USToCPFileName { get; } = "UStoCP.json";

        /// <summary>
        /// Built from the static protocol values, so the list follows any change to them. Static
        /// properties are initialized before this instance initializer runs, so neither entry is
        /// null.
        /// </summary>
        public IReadOnlyList<string> EPMasterSetupResultLists { get; } = new List<string> { EPMPARAM_SETUPRESULT_VALUE_SUCCESS, EPMPARAM_SETUPRESULT_VALUE_FAIL };

        /// <summary>
        /// Same rule as the list above. Entry order follows the declaration order of the
        /// fail-detail values.
        /// </summary>
        public IReadOnlyList<string> EPMasterSetupFailDetailLists { get; } = new List<string> { EPMPARAM_FAILDETAIL_VALUE_LOWRESOLUTION, EPMPARAM_FAILDETAIL_VALUE_UNSUPPORTOS, EPMPARAM_FAILDETAIL_VALUE_PARAMERROR, EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL };
        /// <summary>
        /// exe return parameter EPType
        /// </summary>
        public string PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_NW { get; } = "GOTORUI_NW";

        /// <summary>
        /// exe return parameter EPType
        /// </summary>
        public string PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_USB { get; } = "GOTORUI_USB";

        /// <summary>
        /// exe return parameter succesResult
        /// </summary>
        public string PROTOCOL_EXEPARAM_RETURN_RESULT_SUCCESS { get; } = "SUCCESS";

        /// <summary>
        ///  exe return parameter failResult
        /// </summary>
        public string PROTOCOL_EXEPARAM_RETURN_RESULT_FAIL { get; } = "FAIL";

        #endregion Public Properties

        #region Internal Properties

        /// <summary>
        /// Supported languages
        /// </summary>
        internal static List<string> SupportedLangList { get; } = new List<string> {"ja-JP","en-US", "fr-FR", "de-DE", "it-IT", "es-ES", "pt-BR","nl-NL",
        "da-DK", "nb-NO", "sv-SE", "fi-FI", "el-GR", "pl-PL", "cs-CZ", "ru-RU", "hu-HU", "tr-TR", "ar-SA", "hr-HR",
        "et-EE", "lv-LV", "lt-LT", "sl-SI", "uk-UA", "sk-SK", "ro-RO", "bg-BG", "zh-CN", "zh-TW", "ko-KR", "th-TH", "id-ID",
    "vi-VN","ca-ES","eu-ES","he-IL","ms-MY"};

        /// <summary>
        /// Language IDs are kept as decimal strings, so a lookup must format the numeric ID in
        /// decimal with no padding, or it will not match.
        /// </summary>
        public List<string> RTLLangIDList { get; } = new List<string>() { "1025", "1037" };

        public int NotifyNavigateProcessingStartTime { get; } = 500;

        public int NotifyNavigateProcessingTimespan { get; } = 500;

        /// <summary>
        /// Relative to the referencing file: the leading "../" climbs one folder before Resources.
        /// </summary>
        public string HIGH_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/PNG/SignalStrength_High.png";

        public string MIDDLE_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/PNG/SignalStrength_Middle.png";

        public string LOW_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/PNG/SignalStrength_Low.png";

        public string NoItemString { get; } = "-";

        public string AWI_APPID { get; } = "AWI_";

        public string ESP_APPID { get; } = "EXSP";

        public string ESP_AVAILABLE_APPVER { get; } = "6.6.0";

        public string EIR_APPID { get; } = "EIR_";

        public string Upper4ofSerial { get; } = "****";

        public string COMMON_LATEST_ID { get; } = "Common";

        public string LATEST_XML_NAME { get; } = "Latest.xml";

        /// <summary>
        /// Fixed common-list address. MODEL_LATEST_XML_URL below has the same shape, with {0} in
        /// place of the list segment.
        /// </summary>
        public string COMMON_LATEST_XML_URL { get; } = "http://content.example/rmds/ij/ijs/cd/commonapplist_1/msu/win/0/cd_comp.xml";

        /// <summary>
        /// Same path as SEND_DETAILS_XML_URL; only the host differs.
        /// </summary>
        public string SEND_DETAILS_MAINTENANCE_XML_URL { get; } = "https://content-test.example/rmds/ij/ijd/privacy_policy/version.xml";

        public string SEND_DETAILS_XML_URL { get; } = "https://content.example/rmds/ij/ijd/privacy_policy/version.xml";

        /// <summary>
        /// One format slot, for the model ID. Example: "abc" gives
        /// ".../cd/abc/msu/win/0/cd_comp.xml".
        /// </summary>
        public string MODEL_LATEST_XML_URL { get; } = "http://content.example/rmds/ij/ijs/cd/{0}/msu/win/0/cd_comp.xml";

        public string SEND_DETAILS_XML_NAME { get; } = "SendDetails.xml";

        /// <summary>
        /// All four format slots must be supplied; fewer arguments make string.Format throw
        /// FormatException. OSV puts a literal W before its value. Example: ("X1", "10", "EN",
        /// "america") gives "...DEV=X1&amp;OSV=W10&amp;LNG=EN&amp;SFV=1&amp;RES=america".
        /// </summary>
        public string SMARTGS_CONTENTS_URL_STR { get; } = "https://redirect.example/rd.cgi?FNC=SGS&DEV={0}&OSV=W{1}&LNG={2}&SFV=1&RES={3}";

        public string SMARTGS_ZIP_NAME { get; } = "SmartGS.zip";

        public string EXE_EXTENSION { get; } = ".exe";

        public string XML_EXTENSION { get; } = ".xml";

        public string USER_AGENT { get; } = "SelnevelPRINT";

        public string PROXY_NAME { get; } = "34791E63_SelnevelPRINT";

        /// <summary>
        /// Gets the Unsupported List file name (IJ model)
        /// </summary>
        /// <value>
        /// The IJ Unsupported List name
        /// </value>
        internal static string IJUnsupportListName { get; } = "ClsUnsupportedModelsData.json";

        /// <summary>
        /// Gets the Supported List file name (EP model)
        /// </summary>
        /// <value>
        /// The EP support List name
        /// </value>
        internal static string EPSupportListName { get; } = "ClsEPsupportedModelsData.json";

        public string REG_SERIAL_DEFAULT { get; } = "UNKNOWN_SERIALNUMBER";

        public string DefaultURL { get; } = "DefaultURL";

        /// <summary>
        /// Both redirect bases end with "?", so the first parameter follows directly and later ones
        /// are joined with ParamSep.
        /// </summary>
        public string BaseURL_RD { get; } = "https://redirect.example/rd.cgi?";

        public string BaseURL_RD2 { get; } = "https://redirect.example/rd2.cgi?";

        public string DeviceDefault { get; } = "Unknown";

        public string SerialDefault { get; } = "Unknown";

        /// <summary>
        /// A two-letter upper-case code, not a culture name like the entries of SupportedLangList.
        /// </summary>
        public string LangDefault { get; } = "EN";

        public string ResDefault { get; } = "america";

        public string ContentsVer { get; } = "1.0";

        public string FncforRedirectServer { get; } = "PORTAL_WM";

        public string ParamSep { get; } = "&";

        /// <summary>
        /// A whole key=value pair, unlike ParamSep, which is a single character.
        /// </summary>
        public string RedirectParamSep { get; } = "CNM_SEP=0";

        /// <summary>
        /// Ends with "?" like the redirect bases, so parameters follow directly.
        /// </summary>
        public string BaseURL_OIP { get; } = "https://manual.example/?";

        public string OipManualSysParamValue { get; } = "WPortal";
        public string UserLocaleDefault { get; } = "Unknown";

        /// <summary>
        /// Register as a FireWall exception application name
        /// </summary>
        public string RegisterFireWallAppName { get; } = "Selnevel PRINT";

        /// <summary>
        /// Register as a FireWall exception application filename
        /// </summary>
        public string RegisterFireWallFileName { get; } = "USetup.exe";

        /// <summary>
        /// File name of UStoEPM
        /// </summary>
        public string USToEPMFileName { get; } = "UStoEPM.json";

        /// <summary>
        /// SSID prefixes of an IJ and an EP printer in cableless setup mode
        /// </summary>
        public string ClsSsidIj { get; } = "Selnevel_ij_";

        public string ClsSsidEp { get; } = "Selnevel_ep_";

        /// <summary>
        /// Device types the LAN search reports for an IJ and an EP printer
        /// </summary>
        public int DeviceTypeIj { get; } = 4;

        public int DeviceTypeEp { get; } = 3;

        /// <summary>
        /// CID endings of an IJ and an EP printer on USB
        /// </summary>
        public string CidEndIj { get; } = "IJP";

        public string CidEndEp { get; } = "OIP";

        /// <summary>
        /// Application ID of EPMasterSetup
        /// </summary>
        public string EPMasterSetupAppID { get; } = "EPMS";

        #endregion Internal Properties

        #region Private Properties (LogMeasure)

        /// <summary>
        /// ALM application name
        /// </summary>
        internal static string AlmAppName { get; } = "ALM_Win_CISC_Setup";

        /// <summary>
        /// DebugLog tmp file name
        /// </summary>
        internal static string DebugTmpFile { get; } = "MSetup.WPF.Debug.dll";

        /// <summary>
        /// Debug module name
        /// </summary>
        internal static string DebugModuleName { get; } = "USetup.Debug.dll";

        /// <summary>
        /// Debug measurement ID
        /// </summary>
        internal static string DebugMeasurementID { get; } = "YOUR_DEBUG_MEASUREMENT_ID";

        /// <summary>
        /// Release measurement ID
        /// </summary>
        internal static string ReleaseMeasurementID { get; } = "YOUR_RELEASE_MEASUREMENT_ID";

        /// <summary>
        /// Debug api secret
        /// </summary>
        internal static string DebugApiSecret { get; } = "YOUR_DEBUG_API_SECRET";

        /// <summary>
        /// Release api secret
        /// </summary>
        internal static string ReleaseApiSecret { get; } = "YOUR_RELEASE_API_SECRET";

        /// <summary>
        ///  USetup application version ([MA number].[MI number].[PL number])
        /// </summary>
        internal static string USetupAppVersion { get; } = CreateAppVersionString();

        /// <summary>
        /// path prefix of application folder(Application Folder)
        /// </summary>
        internal static string LogOutputPath { get => ApplicationFolder; }

        /// <summary>
        /// Where the GA events go (a placeholder host; the environment variable SELNEVEL_ANALYTICS_SERVER names the server that takes its place)
        /// </summary>
        internal static string AppAnalyzeUrl { get => ToAnalyticsServer("https://analytics.example/mp/collect"); }

        /// <summary>
        /// Where the ALM record goes (a placeholder host, as above)
        /// </summary>
        internal static string AlmUrl { get => ToAnalyticsServer("https://alm.example/alm/record"); }

        /// <summary>
        /// path prefix of TrackingLog folder
        /// </summary>
        internal static string TrackingOutputPath { get => Path.Combine(ApplicationFolder, "GA4"); }

        /// <summary>
        /// application folder path
        /// </summary>
        internal static string ApplicationFolder { get => HasPackageID() ? Directory.CreateDirectory(Path.Combine(ApplicationData.Current.LocalCacheFolder.Path, "Roaming", "Selnevel", "USETUP")).FullName : Directory.CreateDirectory(Path.Combine(CommonAppConstants.RoamingDirectryPath, "Selnevel", "USETUP")).FullName; }

        /// <summary>
        /// local state folder path
        /// </summary>
        internal static string LocalStateFolder { get => HasPackageID() ? ApplicationData.Current.LocalFolder.Path : string.Empty; }

        /// <summary>
        /// Whether it has MSIX package ID
        /// </summary>
        /// <returns>TRUE:has packageID, FALSE:no packageID</returns>
        internal static bool HasPackageID()
        {
            // The first call passes a zero length only to learn the required length. Its return
            // value is ignored, and nameLen is updated by ref.
            int nameLen = 0;
            StringBuilder name = new StringBuilder(0);
            NativeMethods.GetCurrentPackageFullName(ref nameLen, name);
            // The buffer is sized from the first call so the second call can fill it.
            name = new StringBuilder(nameLen);
            // Only the no-package code means false. Any other return, including other error codes,
            // counts as packaged.
            return NativeMethods.GetCurrentPackageFullName(ref nameLen, name) != APPMODEL_ERROR_NO_PACKAGE;
        }

        /// <summary>
        /// DeviceList Folder
        /// </summary>
        internal static string DeviceListFolder
        {
            get
            {
                // BaseDirectory ends with a separator, so GetDirectoryName strips only that, and
                // GetParent climbs one level. Example: "C:\App\bin\" gives
                // "C:\App\Assets\AppData". At a drive root GetParent returns null, and
                // Path.Combine then throws.
                return Path.Combine(Directory.GetParent(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory))?.FullName, "Assets", "AppData");
            }
        }

        #endregion Private Properties (LogMeasure)

        #region Methods
        /// <summary>
        /// The URL with its placeholder host replaced by the server of SELNEVEL_ANALYTICS_SERVER, when set
        /// </summary>
        private static string ToAnalyticsServer(string url)
        {
            string server = Environment.GetEnvironmentVariable("SELNEVEL_ANALYTICS_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                return url;
            }

            Uri target = new Uri(server);
            return new UriBuilder(new Uri(url)) { Scheme = target.Scheme, Host = target.Host, Port = target.Port }.Uri.AbsoluteUri;
        }

        /// <summary>
        /// Create application version string
        /// </summary>
        /// <returns>
        /// application version
        /// </returns>
        private static string CreateAppVersionString()
        {
            // This is the version of the assembly holding this class, not of the entry executable.
            Version thisVersion = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", thisVersion.Major, thisVersion.Minor, thisVersion.Build);
        }
        #endregion Methods
    }
}
