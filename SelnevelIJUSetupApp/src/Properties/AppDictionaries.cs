/*
 * Holds the lookup tables that tie launch-argument strings, web-manual parameters, regions, screen
 * IDs, view models, use cases, route navigators, popups and message boxes together, and exposes
 * them to other layers through the dictionary interfaces it implements. Fixed tables are built
 * once by property initializers. The view-model, popup and message-box row tables are rebuilt on
 * every read, and every dictionary derived from them runs ToDictionary again on each get, so each
 * read returns a new dictionary. ToDictionary throws ArgumentException on a duplicate key and
 * ArgumentNullException on a null key, so keys must stay unique and non-null within each derived
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.IJ.USetup.Route.RouteNavigators;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using Selnevel.IJ.USetup.View.Properties;
using Selnevel.IJ.USetup.View.PopupViews;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.MSetup.WPF.View.Properties;
using Selnevel.IJ.MSetup.WPF.View.PopupViews;
using AlmModelProp = Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// AppModelレイヤ用辞書クラス
    /// </summary>
    internal partial class AppDictionaries: IUSetupViewDictionaries, IViewDictionaries,
        IUSetupViewModelDictionaries, IViewModelDictionaries, IUSetupAppModelDictionaries, AlmModelProp.IAppModelDictionaries
    {
        /// <summary>
        /// 他レイヤ用辞書
        /// </summary>

        #region ダウンロードフォルダ辞書
        /// <summary>
        /// ダウンロード処理種別とフォルダ名の辞書取得（App部分）
        /// </summary>
        public IReadOnlyDictionary<AlmModelProp.DLProcessType, string> DLProcessTypeFolderDictionary { get; } = new Dictionary<AlmModelProp.DLProcessType, string>()
        {
            { AlmModelProp.DLProcessType.LatestXml, "LATEST_XML" },
            { AlmModelProp.DLProcessType.PassInformationXml, "APP_XML" },
            { AlmModelProp.DLProcessType.Module, "APP_MODULE" },
            { AlmModelProp.DLProcessType.SmartGS, "SmartGS" },
            { AlmModelProp.DLProcessType.SendDetailXml, "SendDetails" }
        };
        #endregion

        #region ドライバー辞書
        /// <summary>
        /// DriverApp名置換辞書取得（App部分）
        /// </summary>
        public IReadOnlyDictionary<string, string> DriverAppDictionary { get; } = new Dictionary<string, string>()
        {
            {"MD__", "MFP" },
            {"PD__", "SFP" },
            {"PD68", "SFP" }
        };
        #endregion

        #region ESP辞書
        /// <summary>
        /// ESPインストレーションIni辞書取得（App部分）
        /// </summary>
        public IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; } = new Dictionary<string, string>()
        {
             {"ja-JP","Japanese"}, {"en-US","English"}, {"fr-FR","French"}, {"de-DE","German"}, {"it-IT","Italian"}, {"es-ES","Spanish"}, {"pt-BR","Portuguese"}, {"nl-NL", "Dutch"}, {"da-DK", "Danish"},
            {"nb-NO","Norwegian"}, {"sv-SE","Swedish"}, {"fi-FI","Finnish"}, {"el-GR","Greek"}, {"pl-PL","Polish"}, {"cs-CZ","Czech"}, {"ru-RU","Russian"}, {"hu-HU","Hungarian"}, {"tr-TR","Turkish"}, {"ar-SA","Arabic"},
            {"hr-HR","Croatian"}, {"et-EE","Estonian"}, {"lv-LV","Latvian"}, {"lt-LT","Lithuanian"}, {"sl-SI","Slovenian"}, {"uk-UA","Ukrainian"}, {"sk-SK","Slovak"}, {"ro-RO","Rumanian"}, {"bg-BG","Bulgarian"},
            {"zh-CN","Simplified_Chinese"}, {"zh-TW","Traditional_Chinese"}, {"ko-KR","Korean"}, {"th-TH","Thai"}, {"id-ID","Indonesian"}, {"vi-VN","Vietnamese"}
        };
        #endregion

        #region 居住地辞書
        /// <summary>
        /// 居住地辞書取得（App部分）
        /// </summary>
        public IReadOnlyDictionary<string, string> RegidenceDictionary { get; } = new Dictionary<string, string>()
        {
             {"AUT", "europe" }, {"BEL", "europe" }, {"BGR", "europe" }, {"HRV", "europe" }, {"CYP", "europe" }, {"CZE", "europe" }, {"DNK", "europe" }, {"EST", "europe" }, {"FIN", "europe" }, {"FRA", "europe" }, {"DEU", "europe" }, {"GRC", "europe" }, {"HUN", "europe" }, {"ISL", "europe" }, {"IRL", "europe" }, {"ISR", "europe" }, {"ITA", "europe" }, {"LVA", "europe" }, {"LIE", "europe" }, {"LTU", "europe" }, {"LUX", "europe" }, {"MLT", "europe" }, {"NLD", "europe" }, {"NOR", "europe" }, {"POL", "europe" }, {"PRT", "europe" }, {"ROU", "europe" }, {"SVK", "europe" }, {"SVN", "europe" }, {"ESP", "europe" }, {"SWE", "europe" }, {"CHE", "europe" }, {"TUR", "europe" }, {"GBR", "europe" },
            {"AUS", "oceania" }, {"NZL", "oceania" },
            {"HKG", "asia" }, {"IND", "asia" }, {"IDN", "asia" }, {"MAC", "asia" }, {"MYS", "asia" }, {"PHL", "asia" }, {"SGP", "asia" }, {"THA", "asia" }, {"VNM", "asia" }, {"TWN", "asia" },
            {"ARG", "america" }, {"BRA", "america" }, {"CHL", "america" }, {"COL", "america" }, {"DMA", "america" }, {"CUW", "america" },{"DOM", "america" }, {"ECU", "america" }, {"MEX", "america" }, {"NIC", "america" }, {"PAN", "america" }, {"PRY", "america" }, {"PER", "america" }, {"KNA", "america" }, {"VCT", "america" }, {"SXM", "america" }, {"URY", "america" }, {"VEN", "america" },
            {"BHR", "europe" }, {"BLR", "europe" }, {"EGY", "europe" }, {"IRN", "europe" }, {"IRQ", "europe" }, {"JOR", "europe" }, {"KAZ", "europe" }, {"KEN", "europe" }, {"KWT", "europe" }, {"MAR", "europe" }, {"NAM", "europe" }, {"NGA", "europe" }, {"OMN", "europe" }, {"QAT", "europe" }, {"RUS", "europe" }, {"SAU", "europe" }, {"ZAF", "europe" }, {"ARE", "europe" }, {"UKR", "europe" },
            {"JPN", "asia" }, {"KOR", "asia" }, {"USA", "america" }, {"CHN", "asia" }, {"CAN", "america" }
        };
        #endregion

        #region ESPサブ言語辞書
        /// <summary>
        /// ESPサブ言語辞書取得
        /// </summary>
        public IReadOnlyDictionary<string, string> AppInstallSubLangDictionary { get; } = new Dictionary<string, string>()
        {
            { "2052", "2" },
            { "1028", "1" }
        };
        #endregion

        #region WEBマニュアル辞書
        /// <summary>
        /// SetCTVのWEBマニュアル指定パラメータ
        /// </summary>
        public IReadOnlyDictionary<WebManualType, string> CTNParamDictionary { get; } = new Dictionary<WebManualType, string>()
        {
            { WebManualType.TransferNetWork, "NTR%2Fntr_t_01_r.html"}, //機器設定画面へ誘導（12hours Wi-Fi Setup Mode）

            { WebManualType.SSIDForNetworkConfig, "NetworkConfig%2Fnwssid.html"}, //ネットワークの確認
            { WebManualType.SSIDPasswordForNetworkConfig, "NetworkConfig%2Fnwssidpass.html"} //ネットワークの確認
        };

        /// <summary>
        /// FNCのWEBマニュアル指定パラメータ 
        /// </summary>
        public IReadOnlyDictionary<WebManualType, string> FNCParamDictionary { get; } = new Dictionary<WebManualType, string>()
        {
            {WebManualType.WEPWarning, "CISC_IFHELP"},
            {WebManualType.WiredWarning, "CISC_USB"},
            {WebManualType.TransferCableLessFail, "CISC_TRL_CABLELESS"},
            {WebManualType.TransferWLANFail, "CISC_TRL_WLAN"},
            {WebManualType.TransferWiredFail, "CISC_TRL_WIRED"},
            {WebManualType.RUI_pass, "CISC_RUI_PASS"},

            {WebManualType.AutoIP, "CISC_IPADDR"},
            {WebManualType.AutoIP_error, "CISC_IPADDR_ERR"},
            {WebManualType.TransferNetWork, "CISC_NTR"},

            {WebManualType.SMB, "CISC_UF2_DESKTOP" },
            {WebManualType.AppStaffManual, "CISC_MANUAL_STARTMENU"},
            {WebManualType.AppMenuManual, "CISC_UF2_MENU"},
            {WebManualType.StartApp, "CISC_START_APP"},
            {WebManualType.OptOut, "CISC_OPTOUT"},
            {WebManualType.Unsupported, "CISC_UNSUPPORTED" },
            {WebManualType.WGS_SmartGSFail, "CISC_SGS_FAILED_WGS" },
            {WebManualType.FailPowerOn, "CISC_POWER" },
            {WebManualType.SSIDForNetworkConfig, "CISC_NWCONF"}, //ネットワークの確認
            {WebManualType.SSIDPasswordForNetworkConfig, "CISC_NWCONF2"}, //ネットワークの確認
            {WebManualType.WGS_ErrorPower, "CISC_SGS_FAILED_ERR" },
            {WebManualType.TransferSetupErr, "CISC_SETUP_ERR"},
            {WebManualType.CLS_WGS_Start, "CISC_CLS_FAILED_WGS" }
        };

        /// <summary>
        /// SetCTVを実行するためのNTR絡みのパラメータリストを取得する
        /// </summary>
        public IReadOnlyList<WebManualType> SetCTVParamLists { get; } = new List<WebManualType>()
            {
                WebManualType.WEPWarning,
                WebManualType.WiredWarning,
                WebManualType.TransferCableLessFail,
                WebManualType.TransferWLANFail,
                WebManualType.TransferWiredFail,
                WebManualType.RUI_pass,
                WebManualType.AutoIP,
                WebManualType.AutoIP_error,
                WebManualType.TransferNetWork,
                WebManualType.SMB,
                WebManualType.AppStaffManual,
                WebManualType.AppMenuManual,
                WebManualType.OptOut,
                WebManualType.Unsupported,
                WebManualType.WGS_SmartGSFail,
                WebManualType.FailPowerOn,
                WebManualType.WGS_ErrorPower,
                WebManualType.TransferSetupErr,
            };


        /// <summary>
        /// SetCTVのWEBマニュアル指定パラメータ
        /// </summary>
        public IReadOnlyDictionary<USetupWebManualType, string> UsCTNParamDictionary { get; } = new Dictionary<USetupWebManualType, string>()
        {
        };

        /// <summary>
        /// FNCのWEBマニュアル指定パラメータ 
        /// </summary>
        public IReadOnlyDictionary<USetupWebManualType, string> UsFNCParamDictionary { get; } = new Dictionary<USetupWebManualType, string>()
        {
            { USetupWebManualType.WEB_AddPrinter, "CISC_CONN"},
            {USetupWebManualType.WEB_SerialNumberIJEP, "CISC_RUI_PASS2"},
        };

        /// <summary>
        /// SetCTVを実行するためのNTR絡みのパラメータリストを取得する
        /// </summary>
        public IReadOnlyList<USetupWebManualType> UsSetCTVParamLists { get; } = new List<USetupWebManualType>()
        {
            USetupWebManualType.WEB_AddPrinter,
        };

        /// <summary>
        /// FNCリダイレクトのWEBマニュアル切り替えパラメータ
        /// </summary>
        public IReadOnlyDictionary<WebManualRedirectType, string> FNCRedirectParamDictionary { get; } = new Dictionary<WebManualRedirectType, string>()
        {
            {WebManualRedirectType.PORTAL_WM, "PORTAL_WM"}
        };
        /// <summary>
        /// Uses the single key PORTAL_WM, like FNCRedirectParamDictionary above, but maps it to a
        /// different parameter string, so the same redirect type gives one value per table. Any
        /// other WebManualRedirectType value is absent from both tables, and indexing either one
        /// with it throws KeyNotFoundException.
        /// </summary>
        public IReadOnlyDictionary<WebManualRedirectType, string> CHAParamDictionary { get; } = new Dictionary<WebManualRedirectType, string>()
        {
            {WebManualRedirectType.PORTAL_WM, "UF2_EXIT_EISR"}
        };

        /// <summary>
        ///  SetCTVのWEBマニュアル指定パラメータ（OIP表示用）
        /// </summary>
        public IReadOnlyDictionary<USetupWebManualType, string> UsOipFNCParamDictionary { get; } = new Dictionary<USetupWebManualType, string>()
        {
            {USetupWebManualType.WEB_SerialNumberEPOnly, "msu_serial-check"},
            {USetupWebManualType.WEB_UnsupportedOS, "msu_arm-win-pc-user-info"}
        };

        #endregion

        #region LaunchEPMaster引数辞書
        /// <summary>
        /// 入力されたIPのフォーマット種別辞書
        /// </summary>
        public IReadOnlyDictionary<IPSearchType, string> IPTypeForLaunchEPMasterSetupDictionary { get; } = new Dictionary<IPSearchType, string>()
        {
            { IPSearchType.IPv4, AppConstants.LAUNCH_EPMPARAM_IPTYPE_VALUE_IPV4 },
            { IPSearchType.IPv6, AppConstants.LAUNCH_EPMPARAM_IPTYPE_VALUE_IPV6 },
            { IPSearchType.Hostname, AppConstants.LAUNCH_EPMPARAM_IPTYPE_VALUE_HOSTNAME },
        };
        #endregion

        /// <summary>
        /// 内部クラス用辞書
        /// </summary>
        #region 動作モード辞書
        /// <summary>
        /// 動作モード辞書
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeMode> ExeModeDictionary { get; } = new Dictionary<string, ExeMode>()
        {
            { AppConstants.EXEMODE_NORMAL, ExeMode.Normal },
            { AppConstants.EXEMODE_DEBUG, ExeMode.Debug },
            { AppConstants.EXEMODE_CAPTURE, ExeMode.Capture },
            { AppConstants.EXEMODE_SETTING, ExeMode.Setting },
            { AppConstants.EXEMODE_ALMSAMPLE, ExeMode.AlmSample }
        };
        /// <summary>
        /// 動作モード型辞書
        /// </summary>
        internal static IReadOnlyDictionary<ExeMode, Type> ExeModeTypeDictionary { get; } = new Dictionary<ExeMode, Type>()
        {
            { ExeMode.Normal, typeof(NormalMode) },
            { ExeMode.Debug, typeof(DebugMode) },
            { ExeMode.Capture, typeof(CaptureMode) },
            { ExeMode.Setting, null },
            { ExeMode.AlmSample, typeof(AlmSampleMode) },
        };
        #endregion

        #region 実行引数辞書
        /// <summary>
        /// 実行引数辞書
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeParamName> ExeParamDictionary { get; } = new Dictionary<string, ExeParamName>()
        {
            { AppConstants.EXEPARAM_INTEGRATIONFOLDERNAME, ExeParamName.IntegrationFolderName },
            { AppConstants.EXEPARAM_ALMMODE, ExeParamName.ALMMode },
            { AppConstants.EXEPARAM_GAMODE, ExeParamName.GAMode },
            { AppConstants.EXEPARAM_OFFLINEPATH_IN, ExeParamName.OfflinePathIn },
            { AppConstants.EXEPARAM_OFFLINEMODE, ExeParamName.OfflineMode },
            { AppConstants.EXEPARAM_CHANGETIMEOUT, ExeParamName.ChangeTimeout },
            { AppConstants.EXEPARAM_SMARTGSDESKTOPMODE, ExeParamName.SmartGSDesktopMode },
            { AppConstants.EXEPARAM_CHANGESUPPORTEDDEVICE, ExeParamName.ChangeSupportedDevice },
            { AppConstants.EXEPARAM_TSHARK_ADAPTERNAME, ExeParamName.TsharkAdapterName },
            { AppConstants.EXEPARAM_TSHARK_ARGS, ExeParamName.TsharkArgs },
            { AppConstants.EXEPARAM_TSHARK_PATH, ExeParamName.TsharkPath },
            { AppConstants.EXEPARAM_DEFAULT, ExeParamName.Default }
        };
        /// <summary>
        /// 実行引数値の有効値辞書
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, Predicate<string>> ExeParamNameValueConditionDictionary { get; } = new Dictionary<ExeParamName, Predicate<string>>()
        {
            { ExeParamName.IntegrationFolderName, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.ALMMode, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.GAMode, v => GAModeValueList?.Contains(v) ?? false },
            { ExeParamName.OfflinePathIn, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.OfflineMode, v => bool.TryParse(v, out _) },
            { ExeParamName.ChangeTimeout, v => bool.TryParse(v, out _) },
            { ExeParamName.SmartGSDesktopMode, v => bool.TryParse(v, out _) },
            { ExeParamName.ChangeSupportedDevice, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.TsharkAdapterName, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.TsharkArgs, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.TsharkPath, v => !string.IsNullOrWhiteSpace(v) },
            { ExeParamName.Default, v => true }
        };
        /// <summary>
        /// 実行引数ModeSettingファイルの設定辞書
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, string> ExeParamSettingDictionary { get; } = new Dictionary<ExeParamName, string>()
        {
            { ExeParamName.IntegrationFolderName, "IntegrationFolderName" },
            { ExeParamName.OfflinePathIn, "OfflineModePath" },
            { ExeParamName.OfflineMode, "OfflineMode" },
            { ExeParamName.ChangeTimeout, "ChangeTimeout" },
            { ExeParamName.SmartGSDesktopMode, "SmartGSDesktopMode" },
            { ExeParamName.ChangeSupportedDevice, "ChangeSupportedDevice" },
            { ExeParamName.ALMMode, "ALMSetting" },
            { ExeParamName.GAMode, "GASetting" },
            { ExeParamName.TsharkAdapterName, "TsharkAdapterName" },
            { ExeParamName.TsharkArgs, "TsharkArgs" },
            { ExeParamName.TsharkPath, "TsharkPath" },
        };
        #endregion

        #region モード辞書
        /// <summary>
        /// IJ-OS種別辞書
        /// </summary>
        internal static IReadOnlyDictionary<string, OsMode> OsModeDictionary { get; } = new Dictionary<string, OsMode>()
        {
            { AppConstants.EXEPARAM_MODE_VALUE_NORMAL, OsMode.Normal },
            { AppConstants.EXEPARAM_MODE_VALUE_SMODE, OsMode.Smode }
        };
        /// <summary>
        /// CPU Arch辞書
        /// </summary>
         internal static IReadOnlyDictionary<string, CpuArchitecture> CpuArcDictionary { get; } = new Dictionary<string, CpuArchitecture>()
        {
            { AppConstants.EXEPARAM_ARCH_VALUE_X86X64 , CpuArchitecture.X86X64},
            { AppConstants.EXEPARAM_ARCH_VALUE_ARM64 , CpuArchitecture.Arm64},
        };
        #endregion

        #region ログインユーザーアカウント辞書
        /// <summary>
        /// ログインユーザーアカウント辞書
        /// </summary>
        internal static IReadOnlyDictionary<string, AlmModelProp.AccountType> LoginUserAccountDictionary { get; } = new Dictionary<string, AlmModelProp.AccountType>()
        {
            { AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN, AlmModelProp.AccountType.AdminUser },
            { AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD, AlmModelProp.AccountType.StandardUser },
        };
        #endregion

        #region プリンター種別辞書
        /// <summary>
        /// IJ-プリンター種別辞書
        /// </summary>
         internal static IReadOnlyDictionary<string, PrinterType> ClsPrinterTypeDictionary { get; } = new Dictionary<string, PrinterType>()
        {
            { AppConstants.EXEPARAM_CLSPRINTERTYPE_VALUE_IJ , PrinterType.IJ},
            { AppConstants.EXEPARAM_CLSPRINTERTYPE_VALUE_EP , PrinterType.EP},
        };
        #endregion

        #region 起動元種別辞書
        /// <summary>
        /// IJ-起動元種別辞書
        /// </summary>
         internal static IReadOnlyDictionary<string, USetup.AppModel.Properties.LaunchFromType> LaunchFromTypeDictionary { get; } = new Dictionary<string, USetup.AppModel.Properties.LaunchFromType>()
        {
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_CLSDETECT , USetup.AppModel.Properties.LaunchFromType.CLSDetect},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_CLSDETECTFORWFCA , USetup.AppModel.Properties.LaunchFromType.CLSDetectForWFCA},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_NAVIGATIONMENU , USetup.AppModel.Properties.LaunchFromType.NavigationMenu},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_PRINTERLIST , USetup.AppModel.Properties.LaunchFromType.PrinterList},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_WELCOME , USetup.AppModel.Properties.LaunchFromType.Welcome},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_WELCOMEPRINTEREXIST , USetup.AppModel.Properties.LaunchFromType.WelcomePrinterExist},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_WELCOMENOTSETUP , USetup.AppModel.Properties.LaunchFromType.WelcomeNotSetup},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_SIMPLE , USetup.AppModel.Properties.LaunchFromType.Simple},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_SIMPLEPRINTEREXIST , USetup.AppModel.Properties.LaunchFromType.SimplePrinterExist},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_SIMPLENOTSETUP , USetup.AppModel.Properties.LaunchFromType.SimpleNotSetup},
            { AppConstants.EXEPARAM_LAUNCHFROM_VALUE_TOP , USetup.AppModel.Properties.LaunchFromType.Top}
        };
        #endregion

        #region その他辞書
        /// <summary>
        /// 有効なGAModeの値リスト
        /// </summary>
        private static IReadOnlyList<string> GAModeValueList { get; } = new List<string>()
        {
            AppConstants.EXEPARAM_GAMODE_VALUE_FILE,
            AppConstants.EXEPARAM_GAMODE_VALUE_NONE,
            AppConstants.EXEPARAM_GAMODE_VALUE_SEND,
            AppConstants.EXEPARAM_GAMODE_VALUE_SENDDEBUG
        };
        #endregion

        #region ViewModel-UseCase-RouteNavigator辞書
        /// <summary>
        /// ViewModel-UseCase辞書
        /// </summary>
        internal static IReadOnlyDictionary<System.Type, IEnumerable<System.Type>> ViewModelUSetupUseCaseTypeDictionary { get => DataLinkedToViewModel.ToDictionary(x => x[1] as System.Type, x => x[2] as IEnumerable<System.Type>); }
        /// <summary>
        /// ViewModel-RouteNavigator辞書
        /// </summary>
        internal static IReadOnlyDictionary<System.Type, System.Type> ViewModelRouteNavigatorTypeDictionary { get => DataLinkedToViewModel.ToDictionary(x => x[1] as System.Type, x => x[3] as System.Type); }
        #endregion

        #region 画面ID辞書
        /// <summary>
        /// Keys are Type.Name, the short class name without its namespace, so two view model types
        /// that share a short name would make ToDictionary throw. For example, the row for
        /// WirelessNicEnableViewModel becomes "WirelessNicEnableViewModel" mapped to "2-1-2". Only
        /// values may repeat, which lets rows such as the two "2-5-6" and two "2-7-1" entries both
        /// appear. A row whose [1] is not a Type would give a null key and fail the build.
        /// </summary>
        internal static IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionary { get => DataLinkedToViewModel.ToDictionary(x => (x[1] as System.Type)?.Name, x => x[0]?.ToString()); }
        /// <summary>
        /// Keys are the boxed enum values themselves, so a lookup must pass a boxed PopupType or
        /// USetupPopupType. Boxed enums of different types are never equal, so both enums share
        /// this one dictionary without colliding even when their numeric values match. Repeated
        /// screen IDs such as "2-7-21" and "2-9-3" are only values and are allowed. The
        /// ProcessingPopup and SmartGSCautionPopup rows map to an empty string. The [2] factories
        /// are not invoked here.
        /// </summary>
        internal static IReadOnlyDictionary<object, string> PopupScreenIdDictionary { get => DataLinkedToPopup.ToDictionary(x => x[1], x => x[0]?.ToString()); }
        /// <summary>
        /// Same object-keyed scheme as the popup table, here over boxed MessageBoxType and
        /// USetupMessageBoxType values. The MessageBoxInfo factories in column [2] are not invoked,
        /// so no message box information is created when this is read. Several rows reuse one
        /// message resource key, but their screen IDs and enum keys stay distinct.
        /// </summary>
        internal static IReadOnlyDictionary<object, string> MessageBoxScreenIdDictionary { get => DataLinkedToMessageBox.ToDictionary(x => x[1], x => x[0]?.ToString()); }

        /// <summary>
        /// ビューモデル名・ポップアップ種類・メッセージボックス種類と画面IDの辞書
        /// </summary>
        public IReadOnlyDictionary<string, string> AllScreenIdDictionary
        {
            // Merges three string-keyed sources into one flat dictionary. Every call rebuilds all
            // three row tables and four dictionaries, so callers that read it repeatedly pay that
            // cost each time.
            get
            {
                // Builds the same short-type-name to screen-ID pairs as
                // ViewModelNameScreenIdDictionary, as a separate local dictionary so that it can
                // be concatenated with the other two.
                var viewModelScreenIds = DataLinkedToViewModel.ToDictionary(x => (x[1] as System.Type)?.Name, x => x[0]?.ToString());
                // Unlike PopupScreenIdDictionary, this keys each popup by its enum member name
                // from ToString(). For example, PopupType.CLSConfirmConnectPopup becomes
                // "CLSConfirmConnectPopup" mapped to "2-3-4". The 20 PopupType rows and 14
                // USetupPopupType rows therefore need member names that differ from each other,
                // not just enum values.
                var popupScreenIds = DataLinkedToPopup.ToDictionary(x => x[1]?.ToString(), x => x[0]?.ToString());
                // Keys message boxes by enum member name in the same way. For example,
                // MessageBoxType.LeaveConnectionMenu becomes "LeaveConnectionMenu" mapped to
                // "2-3-6". MessageBoxType and USetupMessageBoxType names must not coincide within
                // these rows.
                var messageBoxScreenIds = DataLinkedToMessageBox.ToDictionary(x => x[1]?.ToString(), x => x[0]?.ToString());
                // Concat keeps all pairs in order: view models, then popups, then message boxes.
                // The final ToDictionary requires every key to be unique across all three sources,
                // so a view model class name that equals a popup or message box member name would
                // make this getter throw. Duplicates are not overwritten. Values such as the empty
                // screen IDs of the two popups pass through unchanged.
                return viewModelScreenIds.Concat(popupScreenIds).Concat(messageBoxScreenIds).ToDictionary(x => x.Key, x => x.Value);
            }
        }

        /// <summary>
        /// 他レイヤ用のビューモデル名と画面IDの辞書
        /// </summary>
        public IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionaryForOtherLayer { get => ViewModelNameScreenIdDictionary ?? new Dictionary<string, string>(); }
        #endregion


        #region ビューモデル対ルートナビゲータ辞書
        /// <summary>
        /// 各ビューモデルと各ルートナビゲータの紐づきを以下のカラム順で並べる
        /// [0]:画面ID文字列
        /// [1]:ビューモデル型
        /// [2]:使用するユースケース型の配列
        /// [3]:ルートナビゲータ型
        /// </summary>
        // Built on each read, so that its view and WPF types load only when a screen table is read.
        private static IEnumerable<object[]> DataLinkedToViewModel => new List<object[]>()
        {
            //USETUPベース部
            new object[] { "1-2-1",typeof(UsCommonProductsDLViewModel),new Type[]{typeof(USetupOnlineProcessUseCase),typeof(USetupMyPreparationUseCase)},typeof(UsCommonProductsDLRouteNavigator) },
            new object[] { "1-2-2",typeof(UsCommonProductsDLCancelingViewModel),new Type[]{typeof(USetupOnlineProcessUseCase)},typeof(UsCommonProductsDLCancelingRouteNavigator) },
            new object[] { "1-2u-1",typeof(LaunchSetupHelperViewModel),new Type[]{typeof(USetupMyPreparationUseCase)},typeof(LaunchSetupHelperRouteNavigator) },
            new object[] { "1-4-8",typeof(UsEspInstallViewModel),new Type[]{typeof(USetupMyPreparationUseCase)},typeof(UsEspInstallRouteNavigator) },
            new object[] { "1-5-3",typeof(UsCheckLocationServiceViewModel),new Type[]{typeof(USetupConnectionUseCase)},typeof(UsCheckLocationServiceRouteNavigator) },
            new object[] { "1-5u-1",typeof(InductionLocationServiceBeforeAllSearchViewModel),new Type[]{typeof(USetupConnectionUseCase)},typeof(InductionLocationServiceBeforeAllSearchRouteNavigator) },
            new object[] { "1-5u-2",typeof(InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel),new Type[]{typeof(USetupConnectionUseCase)},typeof(InductionLocationServiceBeforeAllSearchRouteNavigator) },


            //USメイン部
            new object[] { "2-1-1",typeof(UsCheckPowerSupplyViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsCheckPowerSupplyRouteNavigator) },
            new object[] { "2-1-2",typeof(WirelessNicEnableViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsWirelessNicEnableRouteNavigator) },
            new object[] { "2-1u-1",typeof(CheckCLSInductionViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupOnlineProcessUseCase), typeof(USetupMyPreparationUseCase) },typeof(CheckCLSInductionRouteNavigator) },


            new object[] { "2-2-1",typeof(UsSearchFullPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchFullPrinterRouteNavigator) },
            new object[] { "2-2-2",typeof(SearchWirelessPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSearchWirelessPrinterRouteNavigator) },
            new object[] { "2-2-3",typeof(SearchWiredPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSearchWiredPrinterRouteNavigator) },
            new object[] { "2-2-4",typeof(SearchTargetWirelessPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSearchTargetWirelessPrinterRouteNavigator) },
            new object[] { "2-2-5",typeof(SearchTargetWiredPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSearchTargetWiredPrinterRouteNavigator) },

            new object[] { "2-3-1",typeof(UsSearchFullPrinterSuccessViewModel),new Type[]{typeof(USetupConnectionUseCase),typeof(USetupMyPreparationUseCase) },typeof(UsSearchFullPrinterSuccessRouteNavigator) },
            new object[] { "2-3-2",typeof(UsSearchWirelessPrinterSuccessViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchWirelessPrinterSuccessRouteNavigator) },
            new object[] { "2-3-3",typeof(UsSearchWiredPrinterSuccessViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchWiredPrinterSuccessRouteNavigator) },

            new object[] { "2-3-11",typeof(SearchTargetWirelessPrinterSuccessViewModel),new Type[]{},typeof(UsConnectionSuccessRouteNavigator) },
            new object[] { "2-3-12",typeof(SearchTargetWiredPrinterSuccessViewModel),new Type[]{},typeof(UsConnectionSuccessRouteNavigator) },

            new object[] { "2-4-1",typeof(UsSearchWirelessPrinterFailViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsInductionToTRLRouteNavigatorBase) },
            new object[] { "2-4-2",typeof(UsSearchWiredPrinterFailViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsInductionToTRLRouteNavigatorBase) },

            new object[] { "2-5-1",typeof(SelectIFForUniqueProductsViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSelectIFForUniqueProductsRouteNavigator) },
            new object[] { "2-5-2",typeof(SelectIFForCommonProductsViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSelectIFForCommonProductsRouteNavigator) },
            new object[] { "2-5-3",typeof(SelectIFForWirelessViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSelectIFForWirelessRouteNavigator) },

            new object[] { "2-5-5",typeof(UsPrinterInfoDLViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupOnlineProcessUseCase) },typeof(UsPrinterInfoDLRouteNavigator) },
            new object[] { "2-5-6",typeof(UsPrinterInfoDLAfterCLSInductionViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupOnlineProcessUseCase) },typeof(UsPrinterInfoDLAfterCLSInductionRouteNavigator) },
            new object[] { "2-5-6",typeof(UsPrinterInfoDLAfterCLSInductionNoContinueViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupOnlineProcessUseCase) },typeof( PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator) },

            new object[] { "2-5-11",typeof(SelectIFForWirelessDirectViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsSelectIFForWirelessRouteNavigator) },
            new object[] { "2-5-12",typeof(InductionLocationServiceViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(InductionLocationServiceRouteNavigator) },
            new object[] { "2-5-14",typeof(WirelessRouterCheckViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsWirelessRouterCheckRouteNavigator) },

            new object[] { "2-5u-3",typeof(UsInductionLocationServiceWithoutDesktopViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(InductionLocationServiceRouteNavigator) },

            new object[] { "2-6-1",typeof(UsWaitConnectUSBViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsWaitConnectUSBRouteNavigator) },
            new object[] { "2-6-2",typeof(DetectUSBDeviceViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsConnectionSuccessRouteNavigator) },

            new object[] { "2-7-1",typeof(CLSConnectionViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSConnectionRouteNavigator) },
            new object[] { "2-7-1",typeof(UsCLSConnectionViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsCLSConnectionRouteNavigator) },
            new object[] { "2-7-5",typeof(CLSSendSettingsViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsCLSSendSettingsRouteNavigator) },
            new object[] { "2-7-6",typeof(SearchPrinterAfterCLSViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(SearchPrinterAfterCLSRouteNavigator) },
            new object[] { "2-7-7",typeof(CLSDisconnectViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSDisconnectRouteNavigator) },
            new object[] { "2-7-8",typeof(CLSConnectionSuccessViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsConnectionSuccessRouteNavigator) },
            new object[] { "2-7-9",typeof(CLSFailViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSFailRouteNavigator) },
            new object[] { "2-7-13",typeof(CLSChangePCSsidViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSChangePCSsidRouteNavigator) },
            new object[] { "2-7-14",typeof(CLSSearchPrinterAfterChangePCSsidViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSSearchPrinterAfterChangePCSsidRouteNavigator) },
            new object[] { "2-7-16",typeof(CLSReturnPCSsidViewModel), new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSReturnPCSsidRouteNavigator) },
            new object[] { "2-7-17",typeof(CLSConnectWithWifiProfileViewModel), new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSConnectWithWifiProfileRouteNavigator) },
            new object[] { "2-7-18",typeof(CLSFailAfterReturnPCSsidViewModel), new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSFailRouteNavigator) },
            new object[] { "2-7-19",typeof(CLSSendSettingsViaSelectSsidViewModel), new Type[]{typeof(USetupConnectionUseCase) },typeof(UsCLSSendSettingsViaSelectSsidRouteNavigator) },
            new object[] { "2-7-20",typeof(SearchPrinterAfterCLSViaSelectSsidViewModel), new Type[]{typeof(USetupConnectionUseCase) },typeof(SearchPrinterAfterCLSViaSelectSsidRouteNavigator) },



            new object[] { "2-7u-9",typeof(CLSSendSettingsForNonAdminUserViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(CLSSendSettingsForNonAdminUserRouteNavigator) },
            new object[] { "2-7u-10",typeof(SearchPrinterAfterCLSForNonAdminUserViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(SearchPrinterAfterCLSForNonAdminUserRouteNavigator) },






            new object[] { "2-8-2",typeof(UsWCKeyPushInstructionViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchCLSBackgroundRouteNavigator) },
            new object[] { "2-8-3",typeof(UsWebTRLCLSViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchCLSBackgroundRouteNavigator) },
            new object[] { "2-8-4",typeof(WebTRLManualViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(WebTRLManualRouteNavigator) },
            new object[] { "2-8-5",typeof(WebTRLManualWithBackButtonViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(WebTRLManualRouteNavigator) },
            new object[] { "2-8-6",typeof(WebTRLWiredViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(WebTRLWiredRouteNavigator) },
            new object[] { "2-8-7",typeof(WCKeyCheckViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsWCKeyCheckRouteNavigator) },
            new object[] { "2-8-8",typeof(WebTRLManualWithSelectIFViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(WebTRLManualWithSelectIFRouteNavigator) },


            new object[] { "2-9-1",typeof(InputIPAddressViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(UsInputIPAddressRouteNavigator) },
            new object[] { "2-9-2",typeof(UsSearchPrinterWithIPAddressViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchPrinterWithIPAddressRouteNavigator) },
            new object[] { "2-9-5",typeof(SearchPrinterWithIPAddressSuccessViewModel),new Type[]{},typeof(UsConnectionSuccessRouteNavigator) },

            new object[] { "2-10-1",typeof(UsConnectionCheckForNWPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase) },typeof(ConnectionCheckForNWPrinterRouteNavigator) },
            new object[] { "2-10-2",typeof(UsConnectionCheckForUSBPrinterViewModel),new Type[]{typeof(USetupConnectionUseCase), typeof(USetupMyPreparationUseCase) },typeof(UsSearchSelectedUSBPrinterRouteNavigator) },
            new object[] { "2-10-3",typeof(ConnectionCheckForNWPrinterSuccessViewModel),new Type[]{},typeof(UsConnectionSuccessRouteNavigator) },

            new object[] { "2-12-1",typeof(GetDeviceStatusForInitialSetupViewModel),new Type[]{typeof(USetupConnectionUseCase),typeof(MSetupInitialSetupUseCase)},typeof(UsGetDeviceStatusForInitialSetupRouteNavigator) },
            new object[] { "2-12-2",typeof(SmartGSViaUsbDownloadViewModel),new Type[]{typeof(USetupConnectionUseCase),typeof(MSetupInitialSetupUseCase)},typeof(UsSmartGSViaUsbDownloadRouteNavigator) },
            new object[] { "2-12-3",typeof(SmartGSViaUsbStarterViewModel),new Type[]{},typeof(SmartGSViaUsbStarterRouteNavigator) },
            new object[] { "2-12-4",typeof(SmartGSViaUsbViewModel),new Type[]{typeof(MSetupInitialSetupUseCase)},typeof(SmartGSViaUsbRouteNavigator) },
            new object[] { "2-12-6",typeof(SmartGSViaUsbCompleteViewModel),new Type[]{typeof(USetupConnectionUseCase),typeof(MSetupInitialSetupUseCase)},typeof(UsSmartGSViaUsbCompleteRouteNavigator) },



            new object[] { "2-50u-1",typeof(EPMasterSetupDownloadViewModel),new Type[]{typeof(USetupOnlineProcessUseCase) },typeof(EPMasterSetupDownloadRouteNavigator) },
            new object[] { "2-50u-3",typeof(EPMasterSetupExecuteViewModel),new Type[]{typeof(USetupMyPreparationUseCase) },null },

            //USドライバ部
            new object[] { "3-1-1",typeof(UsUniqueProductsDLViewModel),new Type[]{typeof(USetupOnlineProcessUseCase) },typeof(UsUniqueProductsDLRouteNavigator) },
            new object[] { "3-1-2",typeof(UsUniqueProductsDLCancelingViewModel),new Type[]{typeof(USetupOnlineProcessUseCase) },typeof(UsUniqueProductsDLCancelingRouteNavigator) },
            new object[] { "3-1u-3",typeof(PrinterInfoDLAfterConnectViewModel),new Type[]{typeof(USetupOnlineProcessUseCase),typeof(USetupConnectionUseCase) },typeof(PrinterInfoDLAfterConnectRouteNavigator) },

            new object[] { "3-2-1",typeof(UsDriverInstallViewModel),new Type[]{typeof(USetupDriverSetupUseCase) },typeof(UsDriverInstallRouteNavigator) },

            new object[] { "3-3-1",typeof(SearchPrinterAfterDriverInstallViewModel),new Type[]{typeof(USetupDriverSetupUseCase) },typeof(UsSearchPrinterAfterDriverInstallRouteNavigator) },
            new object[] { "3-3-2",typeof(UsQueueCreatingViewModel),new Type[]{typeof(USetupDriverSetupUseCase) },typeof(UsQueueCreatingRouteNavigator) },
            new object[] { "3-3u-1",typeof(OpenPrinterAndScannerViewModel),new Type[]{typeof(USetupDriverSetupUseCase) },typeof(OpenPrinterAndScannerRouteNavigator) },

            new object[] { "3-10-1",typeof(GetDeviceCapabilityViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(UsGetDeviceCapabilityRouteNavigator) },

            new object[] { "3-4-1",typeof(SmartGSDownloadViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(UsSmartGSDownloadRouteNavigator) },
            new object[] { "3-4-2",typeof(SmartGSViewModel),new Type[]{typeof(USetupDriverSetupUseCase), typeof(MSetupInitialSetupUseCase)},typeof(UsSmartGSRouteNavigator) },
            new object[] { "3-4-5",typeof(SmartGSStarterViewModel),new Type[]{ },typeof(SmartGSStarterRouteNavigator) },

            new object[] { "3-4u-1",typeof(UsSmartGSViewModel),new Type[]{typeof(USetupDriverSetupUseCase), typeof(MSetupInitialSetupUseCase) },typeof(UsSmartGSRouteNavigator) },
            new object[] { "3-4u-2",typeof(UsSmartGSStarterViewModel),new Type[]{},typeof(UsSmartGSStarterRouteNavigator) },


            new object[] { "3-5-1",typeof(GetDeviceStatusFirstViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(GetDeviceStatusFirstRouteNavigator) },
            new object[] { "3-5-2",typeof(ArrivalErrorNotifyFirstViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(ArrivalErrorNotifyFirstRouteNavigator) },
            new object[] { "3-5-4",typeof(ArrivalErrorNotifySecondViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(ArrivalErrorNotifySecondRouteNavigator) },
            new object[] { "3-5-5",typeof(GetDeviceStatusAfterSecondCheckOffViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(GetDeviceStatusAfterSecondCheckOffRouteNavigator) },
            new object[] { "3-5-5",typeof(GetDeviceStatusAfterSecondCheckOnViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(GetDeviceStatusAfterSecondCheckOnRouteNavigator) },

            new object[] { "3-5-6",typeof(GetDeviceStatusForAutoRomUpdateViewModel),new Type[]{typeof(MSetupInitialSetupUseCase) },typeof(UsGetDeviceStatusForAutoRomUpdateRouteNavigator) },
            new object[] { "3-5-7",typeof(AutoRomUpdateNotSetViewModel),new Type[]{ },typeof(AutoRomUpdateNotSetRouteNavigator) },
            new object[] { "3-5-8",typeof(AutoRomUpdateSetEnableViewModel),new Type[]{ typeof(MSetupInitialSetupUseCase)},typeof(UsAutoRomUpdateSetEnableRouteNavigator) },
            new object[] { "3-5-9",typeof(AutoRomUpdateSetDisableViewModel),new Type[]{ typeof(MSetupInitialSetupUseCase)},typeof(UsAutoRomUpdateSetDisableRouteNavigator) },

            new object[] { "3-5-10",typeof(HeadAlignmentGuideViewModel),new Type[]{ },typeof(UsHeadAlignmentGuideRouteNavigator) },

            new object[] { "3-8u-1",typeof(UsFinishSetupViewModel),new Type[]{typeof(USetupAddonPreparationUseCase), typeof(USetupDriverSetupUseCase) },null },
            
        };
        #endregion

        #region ポップアップ辞書
        /// <summary>
        /// ポップアップの種類とタイプの辞書取得
        /// </summary>
        public IReadOnlyDictionary<PopupType, Type> PopupTypeDictionary
        {
            // Keeps only rows whose [1] is exactly a boxed PopupType. USetupPopupType rows and
            // null entries are skipped rather than cast. The exact GetType() comparison is what
            // lets both popup enums share one row table. A row whose [2] does not give a Type yields a
            // null value, not an exception.
            get => DataLinkedToPopup.Where(x => x[1]?.GetType() == typeof(PopupType)).ToDictionary(x => (PopupType)x[1], x => (x[2] as Func<Type>)?.Invoke());
        }
        /// <summary>
        /// ポップアップの種類とタイプの辞書取得
        /// </summary>
        public IReadOnlyDictionary<USetupPopupType, Type> USetupPopupTypeDictionary
        {
            // Mirror of PopupTypeDictionary for USetupPopupType rows. Several kinds map to the
            // same view type; for example, ConfirmCancelSetup, CommonDownloadCancel,
            // EPMasterSetupExecuteError and UniqueDownloadCancel all map to UsSetupCancelPopupView.
            // Only the key must be unique within this enum.
            get => DataLinkedToPopup.Where(x => x[1]?.GetType() == typeof(USetupPopupType)).ToDictionary(x => (USetupPopupType)x[1], x => (x[2] as Func<Type>)?.Invoke());
        }

        /// <summary>
        /// 各ポップアップと各画面IDをカラム順で並べる
        /// </summary>
        // Built on each read; [2] gives the view type only when asked, so that the screen IDs are read
        // without loading WPF.
        private static IEnumerable<object[]> DataLinkedToPopup => new List<object[]>()
        {
            // NO  ,ポップアップ種類                                        ,タイプ
            new object[]{string.Empty,                                      PopupType.ProcessingPopup,              (Func<Type>)(() => typeof(ProcessingPopupView))},
            new object[]{                                                   "2-3-4",                                PopupType.CLSConfirmConnectPopup,       (Func<Type>)(() => typeof(CLSConfirmConnectPopupView))},
            new object[]{                                                   "2-3-7",                                PopupType.CLSConfirmPrinterNamePopup,       (Func<Type>)(() => typeof(CLSConfirmPrinterNamePopupView))},
            new object[]{                                                   "2-3-8",                                PopupType.WirelessConfirmConnectMethodPopup,       (Func<Type>)(() => typeof(WirelessConfirmConnectMethodPopupView))},
            new object[]{                                                   "2-3-9",                                PopupType.USBConfirmConnectMethodPopup,       (Func<Type>)(() => typeof(USBConfirmConnectMethodPopupView))},
            new object[]{                                                   "2-3-10",                               PopupType.WiredConfirmConnectMethodPopup,       (Func<Type>)(() => typeof(WiredConfirmConnectMethodPopupView))},
            new object[]{                                                   "2-3-13",                               PopupType.CLSReconfirmConnectPopup,       (Func<Type>)(() => typeof(CLSConfirmConnectPopupView))},
            new object[]{                                                   "2-3-15",                               PopupType.ConfirmNWSetupPopup,       (Func<Type>)(() => typeof(UsConfirmNWSetupPopupView))},
            new object[]{                                                   "2-5-4",                                PopupType.NicDisablePopup,       (Func<Type>)(() => typeof(NicDiablePopupView))},
            new object[]{                                                   "2-5-13",                               PopupType.WiFiInfraInductionPopup,       (Func<Type>)(() => typeof(WiFiInfraInductionPopupView))},
            new object[]{                                                   "2-7-15",                               PopupType.CheckChangePCSsidPopup,       (Func<Type>)(() => typeof(CheckChangePCSsidPopupView))},
            new object[]{                                                   "2-7-21",                               PopupType.SelectSsidApSearchPopup,       (Func<Type>)(() => typeof(SelectSsidApSearchPopupView))},
            new object[]{                                                   "2-7-21",                               PopupType.SelectSsid5GHzPopup,       (Func<Type>)(() => typeof(SelectSsid5GHzPopupView))},
            new object[]{                                                   "2-7-21",                               PopupType.SelectSsidNotConnectedPopup,       (Func<Type>)(() => typeof(SelectSsidNotConnectedPopupView))},
            new object[]{                                                   "2-7-22",                               PopupType.ProcessingForPassCheckPopup,              (Func<Type>)(() => typeof(ProcessingPopupViewForPassCheckView))},
            new object[]{                                                   "2-7-23",                               PopupType.InputPasswordPopup,              (Func<Type>)(() => typeof(InputPasswordPopupView))},
            new object[]{                                                   "2-9-3",                                PopupType.ConnectionFailPopup,        (Func<Type>)(() => typeof(IPSearchFailPopupView))},
            new object[]{                                                   "2-9-3",                                PopupType.InputIPAddressPopup,        (Func<Type>)(() => typeof(IPSearchFailPopupView))},
            new object[]{                                                   "3-4-3",                                PopupType.GetDeviceStatusErrorPopup,        (Func<Type>)(() => typeof(UsGetDeviceStatusErrorPopupView))},
            new object[]{                                      string.Empty,PopupType.SmartGSCautionPopup,         (Func<Type>)(() => typeof(SmartGSCautionPopupView))},


            new object[]{                                                   "1-2u-3",                               USetupPopupType.ConfirmCancelSetup,       (Func<Type>)(() => typeof(UsSetupCancelPopupView))},
            new object[]{                                                   "1-2u-4",                               USetupPopupType.CommonDownloadCancel,       (Func<Type>)(() => typeof(UsSetupCancelPopupView))},
            new object[]{                                                   "1-2u-5",                               USetupPopupType.CommonDownloadError,       (Func<Type>)(() => typeof(UsDownloadErrorPopupView))},
            new object[]{                                                   "2-3u-1",                               USetupPopupType.DetectedCLSInduction,       (Func<Type>)(() => typeof(CLSConfirmConnectPopupView))},
            new object[]{                                                   "2-5u-1",                               USetupPopupType.PrinterInfoDownloadError,       (Func<Type>)(() => typeof(UsDownloadErrorPopupView))},
            new object[]{                                                   "2-7u-1",                               USetupPopupType.InputPasswordWithoutSelectSsid,       (Func<Type>)(() => typeof(UsInputPasswordWithoutSelectSsidPopupView))},
            new object[]{                                                   "2-7u-5",                               USetupPopupType.InputPasswordWithoutHyperlink,       (Func<Type>)(() => typeof(UsInputPasswordPopupView))},
            new object[]{                                                   "2-10u-1",                               USetupPopupType.ConnectionFail,       (Func<Type>)(() => typeof(UsConnectionFailPopupView))},
            new object[]{                                                   "2-50u-2",                               USetupPopupType.EPMasterSetupDownloadError,       (Func<Type>)(() => typeof(UsDownloadErrorPopupView))},
            new object[]{                                                   "2-50u-5",                               USetupPopupType.EPMasterSetupExecuteError,       (Func<Type>)(() => typeof(UsSetupCancelPopupView))},
            new object[]{                                                   "3-1u-1",                               USetupPopupType.UniqueDownloadCancel,       (Func<Type>)(() => typeof(UsSetupCancelPopupView))},
            new object[]{                                                   "3-1u-2",                               USetupPopupType.UniqueDownloadError,       (Func<Type>)(() => typeof(UsDownloadErrorPopupView))},
            new object[]{                                                   "3-1u-4",                               USetupPopupType.PrinterInfoDownloadErrorAfterConnect,       (Func<Type>)(() => typeof(UsDownloadErrorPopupView))},
            new object[]{                                                   "3-2u-1",                               USetupPopupType.InstallError,       (Func<Type>)(() => typeof(UsDriverInstallErrorPopupView))}
        };
        #endregion

        #region メッセージボックス辞書
        /// <summary>
        /// メッセージボックスの種類と辞書取得
        /// </summary>
        public IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary { get => DataLinkedToMessageBox.Where(x => x[1]?.GetType() == typeof(MessageBoxType)).ToDictionary(x => (MessageBoxType)x[1], x => (x[2] as Func<IMessageBoxInfo>)?.Invoke()); }
        /// <summary>
        /// メッセージボックスの種類と辞書取得
        /// </summary>
        public IReadOnlyDictionary<USetupMessageBoxType, IMessageBoxInfo> USetupMessageBoxTypeInfoDictonary { get => DataLinkedToMessageBox.Where(x => x[1]?.GetType() == typeof(USetupMessageBoxType)).ToDictionary(x => (USetupMessageBoxType)x[1], x => (x[2] as Func<IMessageBoxInfo>)?.Invoke()); }
        /// <summary>
        /// 各メッセージボックスと各画面ID
        /// [0]: 画面ID。
        /// [1]: メッセージボックスの列挙型（MessageBoxType または USetupMessageBoxType）の要素データが格納される。
        /// [2]: [1]のデータに対応するメッセージボックス情報クラスのインスタンス情報。
        /// </summary>
        // Built on each read; [2] gives the message box information only when asked, so that the screen IDs
        // are read without loading WPF.
        private static IEnumerable<object[]> DataLinkedToMessageBox => new List<object[]>()
        {
            // 画面ID  ,メッセージボックス種類                                  ,内容
            new object[]{                            "2-3-6",   MessageBoxType.LeaveConnectionMenu,      (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_003", "USID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None))},
            new object[]{                            "2-6-3",   MessageBoxType.ConfirmConnectUsbPrinter, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("MSID_MSG_046", "USID_MYAPPNAME", MessageBoxButton.YesNo, MessageBoxImage.None))},
            new object[]{                            "2-7-30",   MessageBoxType.LeaveCLSSendSettings,     (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_013", "USID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None))},


            new object[]{                            "2-11-1",   MessageBoxType.BackCLSByInputDevicePassword, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_004", "USID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None))},
            new object[]{                            "2-11-2",   MessageBoxType.BackCLSByConnectionCheck, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_004", "USID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None))},
            new object[]{                            "3-5-3",   MessageBoxType.DetectSMode, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("MSID_MSG_094", "USID_MYAPPNAME", MessageBoxButton.OK, MessageBoxImage.None))},

            new object[]{                            "1-0u-1",   USetupMessageBoxType.ContinueWithoutAdminAuth, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_006", "USID_MYAPPNAME", MessageBoxButton.OK, MessageBoxImage.None))},
            new object[]{                            "1-2u-6",   USetupMessageBoxType.AbortExecute, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_009", "USID_MYAPPNAME", MessageBoxButton.OK, MessageBoxImage.None))},


            new object[]{                            "2-11u-1",      USetupMessageBoxType.DetectUnsupportedPrinterCLSAfterIfSelect, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_004", "USID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None))},
            new object[]{                            "2-50u-6",      USetupMessageBoxType.UnsupportedEPMaseterSetup, (Func<IMessageBoxInfo>)(() => new MessageBoxInfo<USetup.View.Properties.Resources>("USID_MSG_016", "USID_MYAPPNAME", MessageBoxButton.OK, MessageBoxImage.None))},
        };
        #endregion


    }
}
