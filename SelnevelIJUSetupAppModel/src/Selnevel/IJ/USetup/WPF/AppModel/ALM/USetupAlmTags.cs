/*
 * Defines USETUP ALM tags as static string properties, each returning its own name, and maps tag
 * names to deferred functions that produce each tag's value as a string. AllAlmTagNameList
 * collects the tag names by reflection from the public properties whose type is string, so adding
 * a string property below adds a tag name; the two collection properties have other types and are
 * skipped. Most values come from the recorded activity history (view model names and the commands
 * each executed), from usage-info values read through base-class helpers, and from app settings.
 * AlmTagActionDictionary merges these functions with MSetupAlmTags' functions, and several local
 * functions call MSetup's function for the same tag when the history points outside the cases
 * handled here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.MSetup.WPF.AppModel.ALM;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;

namespace Selnevel.IJ.USetup.WPF.AppModel.ALM
{
    /// <summary>
    /// USETUP用存储ALM相关的标记集合的类
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "XX.")]
    public class USetupAlmTags : AlmTagsBase
    {
        /// <summary>
        /// 包含所有的ALM TAG名的集合
        /// </summary>
        public static IReadOnlyList<string> AllAlmTagNameList { get; } = typeof(USetupAlmTags)
            .GetProperties()
            .ToList()
            .FindAll(p => p.PropertyType == typeof(string))
            .ConvertAll(p => p.Name.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// ALM TAG的Key（TAG名）和Func（处理过程）对应的集合
        /// </summary>
        public static IReadOnlyDictionary<string, Func<string>> AlmTagActionDictionary
        {
            // Each read builds a new dictionary from scratch and reads
            // MSetupAlmTags.AlmTagActionDictionary again, so reading it once and reusing the
            // result avoids repeated rebuilding. The functions themselves are deferred. Nothing in
            // the activity history or usage info is examined until a caller invokes one, and each
            // call reads the state at that moment.
            get
            {
                // These are the tag-specific functions for USETUP. The initializer uses indexer
                // assignment, so a key written twice keeps the later function instead of throwing
                // as Add would. Entries here that return fixed values such as "NONE" or "0" still
                // take precedence over any MSetup function for the same key, because of the merge
                // order at the end of this getter.
                var additionalActionDic = new Dictionary<string, Func<string>>
                {
                    [UserPermission] = () => ExtractAlmUsageInfoValueStr(UserPermission, "NONE"),
                    [SmartGSTime] = () => ActivityHistory.ListAllAsReadOnly()?.FirstOrDefault(va => va.ViewModelName == "SmartGSViewModel")?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0",
                    [DriverInstallTime] = () => ExtractAlmUsageInfoValueStr(DriverInstallTime, "0"),

                    // SetupEndID
                    [SetupEndID] = () => ExtractUsageInfoValueStr("ShowViewContentsId", "NONE"),

                    // SETUPEND
                    [SETUPEND] = () =>
                    {
                        // Any record of the finish-setup view, wherever it sits in the history, is
                        // enough to report success. The EP master setup check below runs only when
                        // no such record exists.
                        if (ActivityHistory.ListAllAsReadOnly().FirstOrDefault(va => va.ViewModelName == "UsFinishSetupViewModel") != null)
                        {
                            return "SUCCESS";
                        }

                        // FirstOrDefault takes the earliest matching record in list order. The
                        // record is only tested for presence; its commands are not examined.
                        var lastEPMasterSetupExecute = ActivityHistory.ListAllAsReadOnly().FirstOrDefault(va => va.ViewModelName == "EPMasterSetupExecuteViewModel");
                        // Both conditions must hold: an EP master setup execute record exists, and
                        // the usage-info value IsEPMasterSetupSuccess is a boxed true. A null
                        // value, false, or a value that is not a bool fails the is-true pattern,
                        // so the result stays "NONE".
                        if (lastEPMasterSetupExecute != null && ExtractUsageInfoValue("IsEPMasterSetupSuccess") is true)
                        {
                            return "SUCCESS";
                        }

                        // This is reached when neither the finish view nor a successful EP master
                        // setup is recorded, including when the history is empty.
                        return "NONE";
                    },

                    // UnSupportDeviceDetect
                    [UnSupportDeviceDetect] = () =>
                    {
                        // Finds the most recent record whose command list contains
                        // ShowMessageBoxCommand. ToList copies the read-only history so that
                        // List.FindLast can search from the end. If ListAllAsReadOnly returns
                        // null, the null-conditional chain yields null and the tag reports "NONE".
                        var lastMessageBox = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowMessageBoxCommand" || vc.CommandName == "ShowMessageBoxCommand"));

                        // With no message box anywhere in the history, the tag is "NONE" and
                        // MSetup is not consulted.
                        if (lastMessageBox != null)
                        {
                            // A message box raised by the CLS background search is resolved here
                            // from the user's response. Message boxes from any other view are left
                            // to MSetup's function for the same tag.
                            if (lastMessageBox.ViewModelName == "SearchCLSBackgroundViewModelBase")
                            {
                                // Takes the last OK-for-unsupported-device or cancel command in
                                // that record, so the latest response wins. For example, OK
                                // followed later by cancel yields the cancel result.
                                var lastCLSAlertWindowOperation = lastMessageBox.ExecutedCommandList.FindLast(vc => vc.CommandName == "InnerSelectOKUnsupportedDeviceCommand" || vc.CommandName == "InnerMessageBoxCancelCommand");
                                // The null-conditional comparison lets a record with neither
                                // command fall through both checks to "NONE", without asking
                                // MSetup.
                                if (lastCLSAlertWindowOperation?.CommandName == "InnerSelectOKUnsupportedDeviceCommand")
                                {
                                    return "OkAtWCKeyCLSConnect";
                                }

                                if (lastCLSAlertWindowOperation?.CommandName == "InnerMessageBoxCancelCommand")
                                {
                                    return "CancelAtWCKeyCLSConnect";
                                }
                            }
                            else if (MSetupAlmTags.AlmTagActionDictionary?.TryGetValue(UnSupportDeviceDetect, out Func<string> getMethod) is true)
                            {
                                // This is reached only when MSetup's dictionary exists and holds
                                // the key. A null dictionary makes the is-true test fail, which
                                // gives "NONE". Here MSetup's function for UnSupportDeviceDetect
                                // supplies the value.
                                return getMethod();
                            }
                        }

                        return "NONE";
                    },

                    // InterfaceSelect
                    [InterfaceSelect] = () =>
                    {
                        // Looks for the most recent of seven search and interface-selection views.
                        // Only the last one counts, so a later visit to
                        // SelectIFForWirelessViewModel, for example, replaces an earlier CLS
                        // induction record as the deciding view.
                        var lastPrinterSearchList = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ViewModelName == "SearchFullPrinterViewModel"
                                                        || va.ViewModelName == "SearchFullPrinterSuccessViewModel"
                                                        || va.ViewModelName == "SelectIFForCommonProductsViewModel"
                                                        || va.ViewModelName == "SelectIFForUniqueProductsViewModel"
                                                        || va.ViewModelName == "SelectIFForWirelessViewModel"
                                                        || va.ViewModelName == "PrinterInfoDLViewModel"
                                                        || va.ViewModelName == "CheckCLSInductionViewModel");

                        // No matching view means none of these screens was reached, which is
                        // reported as "NONE".
                        if (lastPrinterSearchList != null)
                        {
                            // The CLS induction view is handled here; the other six views in the
                            // list are delegated to MSetup.
                            if (lastPrinterSearchList.ViewModelName == "CheckCLSInductionViewModel")
                            {
                                // Exists already returns a bool, so "is true" is the same as the
                                // plain test. A CLS induction record without ConnectCommand falls
                                // through to "NONE" rather than being delegated.
                                if (lastPrinterSearchList.ExecutedCommandList.Exists(vc => vc.CommandName == "ConnectCommand") is true)
                                {
                                    return "CLS_Auto_Detected";
                                }
                            }
                            else if (MSetupAlmTags.AlmTagActionDictionary?.TryGetValue(InterfaceSelect, out Func<string> getMethod) is true)
                            {
                                // MSetup's function for InterfaceSelect supplies the value for the
                                // other six views. A null MSetup dictionary or a missing key gives
                                // "NONE" instead.
                                return getMethod();
                            }
                        }

                        return "NONE";
                    },

                    // ShareAgreement
                    [ShareAgreement] = () => ExtractUsageInfoValueStr("IsSaveShareAgree", "NONE"),

                    // FirstHitDetectedCLS
                    [FirstHitDetectedCLS] = () =>
                    {
                        // Uses the most recent CLS induction record only; earlier visits to that
                        // view are ignored.
                        var lastCheckCLSInduction = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ViewModelName == "CheckCLSInductionViewModel");
                        // Without any CLS induction record there is no CLS hit to describe.
                        if (lastCheckCLSInduction == null)
                        {
                            return "NONE";
                        }

                        // The checks run in a fixed order that sets precedence: ConnectCommand
                        // first, then OtherConnectIFInPopupCommand, then either EP command. A
                        // record holding both ConnectCommand and OtherConnectIFInPopupCommand
                        // therefore reports "Connect".
                        if (lastCheckCLSInduction.ExecutedCommandList.Exists(vc => vc.CommandName == "ConnectCommand"))
                        {
                            return "Connect";
                        }

                        if (lastCheckCLSInduction.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherConnectIFInPopupCommand"))
                        {
                            return "OtherConnection";
                        }

                        // Either EP auto-navigation or the unsupported-EP message box marks the
                        // hit as an EP printer.
                        if ((lastCheckCLSInduction.ExecutedCommandList.Exists(vc => vc.CommandName == "EPDetectAutoNavigateCommand") is true)
                            || (lastCheckCLSInduction.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowUnSupportedEPSetupMessageBoxCommand") is true))
                        {
                            return "HitEPPrinter";
                        }

                        // A CLS induction record with none of these commands is reported the same
                        // way as no record at all.
                        return "NONE";
                    },

                    // ExecuteType
                    [ExecuteType] = () => USetupAppModelSettings.LaunchFromType.ToString(),

                    // TESTPRINT
                    [TESTPRINT] = () =>
                    {
                        // Test print availability is reported only after a finish-setup view has
                        // been recorded. Before that, the usage-info value is not read at all.
                        var lastFinishSetupView = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ViewModelName == "UsFinishSetupViewModel");
                        if (lastFinishSetupView == null)
                        {
                            return "NONE";
                        }

                        // The usage-info value must be a boxed TestPrintResult equal to Available.
                        // A null value, a value of another type, or any other enum member yields
                        // "NONE".
                        if (ExtractUsageInfoValue("AvailableTestPrint") is TestPrintResult testPrintResult && testPrintResult == TestPrintResult.Available)
                        {
                            return "Available";
                        }

                        return "NONE";
                    },

                    [DefaultPrinter] = () => "NONE",
                    [RebootOS] = () => ExtractUsageInfoValue("IsNeedRebootForUsageInfo") is true ? "NeedReboot" : "NONE",
                    [UserRegist] = () => "NONE",
                    [SubActivationStatus] = () => "NONE",

                    // CLSSsidCheck
                    [CLSSsidCheck] = () =>
                    {
                        // The type pattern rejects null and values of other types, which drop to
                        // the final "NONE".
                        if (ExtractUsageInfoValue("SsidCheck") is InputPaswordCheckResult ssidCheckResult)
                        {
                            // Maps each listed password-check result to a fixed string. The
                            // discard arm sends any other value of the enum, such as an undefined
                            // number cast to it, to "NONE".
                            return ssidCheckResult switch
                            {
                                InputPaswordCheckResult.WPA3Unsupported => "WPA3Skip",
                                InputPaswordCheckResult.NotDetectSSID => "NotDetectSSID",
                                InputPaswordCheckResult.PasswordNotInput => "PasswordNotInput",
                                InputPaswordCheckResult.PasswordError => "PasswordError",
                                InputPaswordCheckResult.PasswordFormatError => "PasswordFormatError",
                                InputPaswordCheckResult.SuccessConnect => "SuccessConnect",
                                InputPaswordCheckResult.NotNeedInputPassword => "NotNeedInputPassword",
                                _ => "NONE",
                            };
                        }

                        return "NONE";
                    },

                    [FirstSearchCLS] = () => "0",
                    [FirstSearchWifiInfra] = () => "0",
                    [FirstSearchUSB] = () => "0",
                    [FirstSearchDirect] = () => "0",
                    [FirstSearchResultsList] = () => "0",
                    [FirstSearchWiredInfra] = () => "0",

                    // Step2DLRetryCount
                    [Step2DLRetryCount] = () =>
                    {
                        // The total is the retries recorded in this history plus the count
                        // MSetup's function reports for the same tag.
                        var retryCount = 0;

                        var lastEPMasterSetupDownload = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ViewModelName == "EPMasterSetupDownloadViewModel");
                        // Counts RetryCommand entries in the most recent download record only, so
                        // retries from earlier visits to that view are not added. With no such
                        // record, the ?? 0 keeps the count at zero. For example, three
                        // RetryCommand entries give 3.
                        retryCount += lastEPMasterSetupDownload?.ExecutedCommandList?.Where(vc => vc.CommandName == "RetryCommand")?.Count() ?? 0;

                        // This function replaces MSetup's entry for Step2DLRetryCount in the
                        // merged dictionary, so MSetup's count reaches the result only through
                        // this explicit call. A null MSetup dictionary or a missing key leaves the
                        // local count alone.
                        if (MSetupAlmTags.AlmTagActionDictionary?.TryGetValue(Step2DLRetryCount, out Func<string> getMethod) is true)
                        {
                            // int.Parse throws a FormatException if MSetup's function returns text
                            // that is not an integer, an OverflowException for values outside the
                            // Int32 range, and an ArgumentNullException for null. For example, 3
                            // local retries plus "2" from MSetup gives 5.
                            retryCount += int.Parse(getMethod());
                        }

                        // Formatted with the invariant culture so the reported number does not
                        // depend on the machine's regional settings.
                        return retryCount.ToString(CultureInfo.InvariantCulture);
                    },

                    // ConnectionSuccess
                    [ConnectionSuccess] = () =>
                    {
                        // Picks the most recent of seven connection-success views, one of which is
                        // the EP master setup execute view.
                        var lastPrinterTypeSelectSuccessView = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ViewModelName == "DetectUSBDeviceViewModel"
                                                            || va.ViewModelName == "CLSConnectionSuccessViewModel"
                                                            || va.ViewModelName == "ConnectionCheckForNWPrinterSuccessViewModel"
                                                            || va.ViewModelName == "SearchPrinterWithIPAddressSuccessViewModel"
                                                            || va.ViewModelName == "SearchTargetWirelessPrinterSuccessViewModel"
                                                            || va.ViewModelName == "SearchTargetWiredPrinterSuccessViewModel"
                                                            || va.ViewModelName == "EPMasterSetupExecuteViewModel");
                        // Unlike most tags here, the fallback is "Failed" rather than "NONE": no
                        // success view in the history counts as a failed connection.
                        if (lastPrinterTypeSelectSuccessView != null)
                        {
                            // The EP master setup execute view counts as success only when
                            // CloseCommand was executed in that record. Without it the result is
                            // "Failed"; there is no delegation to MSetup.
                            if (lastPrinterTypeSelectSuccessView.ViewModelName == "EPMasterSetupExecuteViewModel")
                            {
                                if (lastPrinterTypeSelectSuccessView.ExecutedCommandList.Exists(vc => vc.CommandName == "CloseCommand"))
                                {
                                    return "ExecuteEPSetup";
                                }
                            }
                            else if (MSetupAlmTags.AlmTagActionDictionary?.TryGetValue(ConnectionSuccess, out Func<string> getMethod) is true)
                            {
                                // For the other six views, MSetup's function for ConnectionSuccess
                                // supplies the value. A null dictionary or a missing key falls
                                // through to "Failed".
                                return getMethod();
                            }
                        }

                        return "Failed";
                    },

                    // FirstHitCLS
                    [FirstHitCLS] = () =>
                    {
                        // Matches on BaseViewModelName rather than ViewModelName, so any record
                        // whose base name is UsSearchFullPrinterViewModel qualifies. Only the most
                        // recent such record is used.
                        var lastUMSR = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.BaseViewModelName == "UsSearchFullPrinterViewModel");
                        // With no such record, the tag is "NONE".
                        if (lastUMSR == null)
                        {
                            return "NONE";
                        }

                        // Uses the same precedence as FirstHitDetectedCLS: ConnectCommand first,
                        // then OtherConnectIFInPopupCommand, then the two EP commands.
                        if (lastUMSR.ExecutedCommandList.Exists(vc => vc.CommandName == "ConnectCommand"))
                        {
                            return "Connect";
                        }

                        if (lastUMSR.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherConnectIFInPopupCommand"))
                        {
                            return "OtherConnection";
                        }

                        if ((lastUMSR.ExecutedCommandList.Exists(vc => vc.CommandName == "EPDetectAutoNavigateCommand") is true)
                            || (lastUMSR.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowUnSupportedEPSetupMessageBoxCommand") is true))
                        {
                            return "HitEPPrinter";
                        }

                        // A matching record without any of these commands reports "NONE".
                        return "NONE";
                    },

                    // EPMasterSetupDLSize
                    [EPMasterSetupDLSize] = () => ExtractUsageInfoValueStr("EPMasterSetupTotalDLSize", "0"),

                    // EPMasterSetupDLTime
                    [EPMasterSetupDLTime] = () => ExtractUsageInfoValueStr("EPMasterSetupTotalDLTime", "0"),

                    // CondfirmedEPPrinter
                    [CondfirmedEPPrinter] = () =>
                    {
                        // Finds the most recent record that executed any EP-related command: EP
                        // detection navigation, the unsupported-EP message box (outer or inner),
                        // or the inner EP next and connect commands. The view that ran the command
                        // decides which pattern is reported.
                        var lastEPViewModel = ActivityHistory.ListAllAsReadOnly()?.ToList()?.FindLast(va => va.ExecutedCommandList.Exists(vc => vc.CommandName == "EPDetectAutoNavigateCommand"
                                                             || vc.CommandName == "EPDetectAutoNavigateCommand"
                                                             || vc.CommandName == "ShowUnSupportedEPSetupMessageBoxCommand"
                                                             || vc.CommandName == "InnerShowUnSupportedEPSetupMessageBoxCommand"
                                                             || vc.CommandName == "InnerEPDetectNextCommand"
                                                             || vc.CommandName == "InnerEPConnectCommand"));

                        // No EP-related command anywhere in the history means no EP printer was
                        // confirmed.
                        if (lastEPViewModel == null)
                        {
                            return "NONE";
                        }

                        // The CLS induction view is checked by its own name before the base-name
                        // mapping. It therefore reports "DetectedCLSBeforeAllSearch" whatever its
                        // base name is.
                        if (lastEPViewModel.ViewModelName == "CheckCLSInductionViewModel")
                        {
                            return "DetectedCLSBeforeAllSearch";
                        }
                        else
                        {
                            // Other records are classified by BaseViewModelName. A base name not
                            // in the list, or a null one, matches the discard and reports "NONE".
                            // For example, a record whose base name is UsWaitConnectUSBViewModel
                            // reports "DetectedUSB".
                            return lastEPViewModel.BaseViewModelName switch
                            {
                                "UsSearchFullPrinterViewModel" => "DetectedAllSearch",
                                "UsSearchFullPrinterSuccessViewModel" => "SelectedAllSearchList",
                                "UsSearchWiredPrinterSuccessViewModel" => "SelectedWiredSearchList",
                                "UsSearchWirelessPrinterSuccessViewModel" => "SelectedWiFiSearchList",
                                "UsWCKeyPushInstructionViewModel" => "DetectedCLSAfterWCKey",
                                "UsWaitConnectUSBViewModel" => "DetectedUSB",
                                "UsSearchPrinterWithIPAddressViewModel" => "DetectedIPSearch",
                                _ => "NONE",
                            };
                        }
                    },

                    // FirstSearchCLSIJ
                    [FirstSearchCLSIJ] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchCountClsIJ") as int? ?? 0),

                    // FirstSearchWifiInfraIJ
                    [FirstSearchWifiInfraIJ] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchWifiInfraIJ") as int? ?? 0),

                    // FirstSearchUSBIJ
                    [FirstSearchUSBIJ] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchUSBIJ") as int? ?? 0),

                    // FirstSearchDirectIJ
                    [FirstSearchDirectIJ] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchDirectIJ") as int? ?? 0),

                    // FirstSearchWiredInfraIJ
                    [FirstSearchWiredInfraIJ] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchWiredInfraIJ") as int? ?? 0),

                    // FirstSearchCLSEP
                    [FirstSearchCLSEP] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchCountClsEP") as int? ?? 0),

                    // FirstSearchWifiInfraEP
                    [FirstSearchWifiInfraEP] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchWifiInfraEP") as int? ?? 0),

                    // FirstSearchUSBEP
                    [FirstSearchUSBEP] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchUSBEP") as int? ?? 0),

                    // FirstSearchDirectEP
                    [FirstSearchDirectEP] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchDirectEP") as int? ?? 0),

                    // FirstSearchWiredInfraEP
                    [FirstSearchWiredInfraEP] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchWiredInfraEP") as int? ?? 0),

                    // FirstSearchResultsListIJ
                    [FirstSearchResultsListIJ] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchResultsListCountIJ") as int? ?? 0),

                    // FirstSearchResultsListEP
                    [FirstSearchResultsListEP] = () => GetPrinterSearchResultNum(ExtractUsageInfoValue("SearchResultsListCountEP") as int? ?? 0),

                    // EPMasterSetupFail
                    [EPMasterSetupFail] = () => ExtractUsageInfoValueStr("EPMasterSetupFail", "NONE"),
                };

                // Keeps only the MSetup entries whose key is also a tag name found on this class,
                // so MSetup tags with no matching property here are dropped from the result.
                var defaultActionDic = MSetupAlmTags.AlmTagActionDictionary.Where(pair => AllAlmTagNameList.Contains(pair.Key));

                // Concat puts this class's entries before MSetup's, and GroupBy keeps source order
                // within each group, so First() picks the local function whenever both define a
                // key. For example, SETUPEND defined in both resolves to the local function. A tag
                // name in AllAlmTagNameList that neither dictionary defines gets no key in the
                // result, so a lookup for it fails.
                return additionalActionDic.Concat(defaultActionDic)
                    .GroupBy(pair => pair.Key)
                    .ToDictionary(pairs => pairs.Key, pairs => pairs.First().Value);
            }
        }

        /// <summary>
        /// 将检索结果数限制在99以内。
        /// </summary>
        /// <param name="value">检索结果数</param>
        /// <returns>检索结果数字符串</returns>
        private static string GetPrinterSearchResultNum(int value)
        {
            // Callers pass ExtractUsageInfoValue(...) as int? ?? 0, so a missing value, or one
            // that is not a boxed int, is reported as "0". Values above 99 are capped: 150 gives
            // "99", 99 stays "99", and 7 gives "7". Values below zero are not clamped, so -1 gives
            // "-1".
            return value > 99 ? "99" : value.ToString();
        }

        #region " Going-through Navigation Related"

        /// <summary>
        /// Version
        /// </summary>
        public static string Version { get; } = nameof(Version);

        /// <summary>
        /// UserPermission
        /// </summary>
        public static string UserPermission { get; } = nameof(UserPermission);

        /// <summary>
        /// DevIDName
        /// </summary>
        public static string DevIDName { get; } = nameof(DevIDName);

        /// <summary>
        /// フォントサイズ
        /// </summary>
        public static string FontSize { get; } = nameof(FontSize);

        /// <summary>
        /// インストール日時
        /// </summary>
        public static string InstallDate { get; } = nameof(InstallDate);

        /// <summary>
        /// オンラインDL画面表示状態
        /// </summary>
        public static string OnlineWelcomeProcessing { get; } = nameof(OnlineWelcomeProcessing);

        /// <summary>
        /// オンラインDL画面表示状態2
        /// </summary>
        public static string OnlineWelcomeProcessing2 { get; } = nameof(OnlineWelcomeProcessing2);

        /// <summary>
        /// インストール結果
        /// </summary>
        public static string SETUPEND { get; } = nameof(SETUPEND);

        /// <summary>
        /// 使用国
        /// </summary>
        public static string DEFAULTCOUNTRY { get; } = nameof(DEFAULTCOUNTRY);

        /// <summary>
        /// 画面サイズ
        /// </summary>
        public static string ScreenSize { get; } = nameof(ScreenSize);

        /// <summary>
        /// トラブル解消ボタンクリック
        /// </summary>
        public static string TROUBLESHOOTING { get; } = nameof(TROUBLESHOOTING);

        /// <summary>
        /// 無線NIC数
        /// </summary>
        public static string COUNTWIRELESSNIC { get; } = nameof(COUNTWIRELESSNIC);

        /// <summary>
        /// 有線LAN判定結果
        /// </summary>
        public static string COUNTWIREDNIC { get; } = nameof(COUNTWIREDNIC);

        /// <summary>
        /// チュートリアル選択有線LAN判定ボタンクリック
        /// </summary>
        public static string TUTOWEBLASTCALL { get; } = nameof(TUTOWEBLASTCALL);

        /// <summary>
        /// テスト印刷できたか
        /// </summary>
        public static string TESTPRINT { get; } = nameof(TESTPRINT);

        /// <summary>
        /// セットアップ所要時間
        /// </summary>
        public static string SetupTime { get; } = nameof(SetupTime);

        /// <summary>
        /// オンライン処理中止ボタン押下
        /// </summary>
        public static string OnlineProcessingCancel { get; } = nameof(OnlineProcessingCancel);

        /// <summary>
        /// オンライン処理中止ボタン押下2回目
        /// </summary>
        public static string OnlineProcessingCancel2 { get; } = nameof(OnlineProcessingCancel2);

        /// <summary>
        /// シリアル番号ポップアップをした時のアプリが保持している使用機種の製品型番
        /// </summary>
        public static string SerialHelp { get; } = nameof(SerialHelp);

        /// <summary>
        /// IPアドレス指定方式で印刷機能検索
        /// </summary>
        public static string IPAddSearch { get; } = nameof(IPAddSearch);

        /// <summary>
        /// IPアドレス指定検索結果ステータス
        /// </summary>
        public static string IPSearchResult { get; } = nameof(IPSearchResult);

        /// <summary>
        /// デフォルトプリンタ設定完了
        /// </summary>
        public static string DefaultPrinter { get; } = nameof(DefaultPrinter);

        /// <summary>
        /// OS再起動
        /// </summary>
        public static string RebootOS { get; } = nameof(RebootOS);

        /// <summary>
        /// NIC有効無効設定OK以外の解決策結果
        /// </summary>
        public static string NicError { get; } = nameof(NicError);

        /// <summary>
        /// 無線(指定無し検索)プリンタ検索結果
        /// </summary>
        public static string ResultCableless { get; } = nameof(ResultCableless);

        /// <summary>
        /// 無線(Infra指定)成功したデバイス数
        /// </summary>
        public static string ResultInfraCablelessFail { get; } = nameof(ResultInfraCablelessFail);

        /// <summary>
        /// 不正値入力;SSID無し
        /// </summary>
        public static string SelectSSIDError { get; } = nameof(SelectSSIDError);

        /// <summary>
        /// 入力した文書の形式
        /// </summary>
        public static string SelectSSIDFormatError { get; } = nameof(SelectSSIDFormatError);

        /// <summary>
        /// ネットワーク確認時のメッセージ内容
        /// </summary>
        public static string SSIDViewMessage { get; } = nameof(SSIDViewMessage);

        /// <summary>
        /// 接続に使用されたSSID
        /// </summary>
        public static string ConnectSSID { get; } = nameof(ConnectSSID);

        /// <summary>
        /// プリンタのインフラチャンネル
        /// </summary>
        public static string ConnectChannel { get; } = nameof(ConnectChannel);

        /// <summary>
        /// ユーザが入力したSSIDの暗号化方式
        /// </summary>
        public static string EncryptScheme { get; } = nameof(EncryptScheme);

        /// <summary>
        /// ネットワークにアクセスするためにproxyが必要だったかどうか
        /// </summary>
        public static string NeedProxy { get; } = nameof(NeedProxy);

        /// <summary>
        /// 誘導で接続検出
        /// </summary>
        public static string DetectionUSB { get; } = nameof(DetectionUSB);

        /// <summary>
        /// 手動で接続検出
        /// </summary>
        public static string WebManualConnectingUSB { get; } = nameof(WebManualConnectingUSB);

        /// <summary>
        /// 事前の設定が未完了の場合のアラート表示回数
        /// </summary>
        public static string InitialSetupNotComplete { get; } = nameof(InitialSetupNotComplete);

        /// <summary>
        /// 事前の設定が未完了の場合の出荷時設定確認アラート表示回数
        /// </summary>
        public static string InitialSetupNotCompleteLast { get; } = nameof(InitialSetupNotCompleteLast);

        /// <summary>
        /// 出荷時設定をスキップした回数
        /// </summary>
        public static string InitialSetupNotCompleteSkip { get; } = nameof(InitialSetupNotCompleteSkip);

        /// <summary>
        /// プリンター検索件数
        /// </summary>
        public static string PrinterSearchResult { get; } = nameof(PrinterSearchResult);

        /// <summary>
        /// プリンター検索件数(PCでのCLSの誘導に失敗して検出したプリンタ)
        /// </summary>
        public static string PrinterSearchAfterCLS { get; } = nameof(PrinterSearchAfterCLS);

        /// <summary>
        /// プリンターが認識するAPへのPC接続時にSSIDが複数存在し、どのAPに接続をしているかを示す値
        /// </summary>
        public static string CountSameSSIDPCConnecting { get; } = nameof(CountSameSSIDPCConnecting);

        /// <summary>
        /// EPMasterSetupでのダウンロードデータの総容量
        /// </summary>
        public static string OnlineProcessingDLSize { get; } = nameof(OnlineProcessingDLSize);

        /// <summary>
        /// EPMasterSetupでのダウンロードデータの総所要時間
        /// </summary>
        public static string OnlineProcessingDLTime { get; } = nameof(OnlineProcessingDLTime);

        /// <summary>
        /// 機種一覧にない機種のシリアル番号を検出した回数
        /// </summary>
        public static string UnSupportDeviceDetect { get; } = nameof(UnSupportDeviceDetect);

        /// <summary>
        /// 機種一覧にない機種はどの機種か
        /// </summary>
        public static string UnSupportDeviceID { get; } = nameof(UnSupportDeviceID);

        /// <summary>
        /// SmartGSの結果
        /// </summary>
        public static string SmartGSResult { get; } = nameof(SmartGSResult);

        /// <summary>
        /// 表示した回数
        /// </summary>
        public static string SmartGSConnectionErrorCount { get; } = nameof(SmartGSConnectionErrorCount);

        /// <summary>
        /// ユーザが作業開始時に選択した代表言語
        /// </summary>
        public static string SelectedLangID { get; } = nameof(SelectedLangID);

        /// <summary>
        /// 代表言語に対応する代表国域
        /// </summary>
        public static string SelectedResidenceID { get; } = nameof(SelectedResidenceID);

        /// <summary>
        /// PrinterSearchFirst:最初の検索に成功したのはどのIFか(CLS)
        /// </summary>
        public static string FirstSearchCLS { get; } = nameof(FirstSearchCLS);

        /// <summary>
        /// PrinterSearchFirst:最初の検索に成功したのはどのIFか(WifiInfra)
        /// </summary>
        public static string FirstSearchWifiInfra { get; } = nameof(FirstSearchWifiInfra);

        /// <summary>
        /// PrinterSearchFirst:最初の検索に成功したのはどのIFか(USB)
        /// </summary>
        public static string FirstSearchUSB { get; } = nameof(FirstSearchUSB);

        /// <summary>
        /// PrinterSearchFirst:最初の検索に成功したのはどのIFか(Direct)
        /// </summary>
        public static string FirstSearchDirect { get; } = nameof(FirstSearchDirect);

        /// <summary>
        /// PrinterSearchFirst:最初の検索に成功したのはどのIFか(IP指定)
        /// </summary>
        public static string FirstSearchResultsList { get; } = nameof(FirstSearchResultsList);

        /// <summary>
        /// 最初のCLS機器のデバイスID
        /// </summary>
        public static string FirstHitCLSDevID { get; } = nameof(FirstHitCLSDevID);

        /// <summary>
        /// PrinterSearchFirst:最初にhitしたのはどのIFか(CLS)
        /// </summary>
        public static string FirstHitCLS { get; } = nameof(FirstHitCLS);

        /// <summary>
        /// CLS検索コマンドに対するレスポンス
        /// </summary>
        public static string CLSSignal { get; } = nameof(CLSSignal);

        /// <summary>
        /// USetup.USetupインターフェース選択画面を表示した場合：ユーザーが選択したインターフェースは何か
        /// </summary>
        public static string InterfaceSelect { get; } = nameof(InterfaceSelect);

        /// <summary>
        /// イージーアクセスで作成されたユーザのログイン状態
        /// </summary>
        public static string UserRegist { get; } = nameof(UserRegist);

        /// <summary>
        /// PrinterSearchFirst:最初の検索に成功したのはどのIFか(Infra有線)
        /// </summary>
        public static string FirstSearchWiredInfra { get; } = nameof(FirstSearchWiredInfra);

        /// <summary>
        /// チュートリアル時のWifi選択時の検出結果
        /// </summary>
        public static string WifiTutorialSearchResult { get; } = nameof(WifiTutorialSearchResult);

        /// <summary>
        /// チュートリアル時の有線選択時の検出結果
        /// </summary>
        public static string WiredTutorialSearchResult { get; } = nameof(WiredTutorialSearchResult);

        /// <summary>
        /// チュートリアル：Wifi検出にかかった時間
        /// </summary>
        public static string WifiTutorialSearchSec { get; } = nameof(WifiTutorialSearchSec);

        /// <summary>
        /// チュートリアル：有線検出にかかった時間
        /// </summary>
        public static string WiredTutorialSearchSec { get; } = nameof(WiredTutorialSearchSec);

        /// <summary>
        /// 無線NICの有効無効・ケーブル状態をチュートリアル実施前に取得した表示値：チュートリアル画面／Ok:アプリが表示している名称
        /// </summary>
        public static string WirelessNicConnection { get; } = nameof(WirelessNicConnection);

        /// <summary>
        /// 有線NICの有効無効・ケーブル状態をチュートリアル実施前に取得した表示値：チュートリアル画面／Ok:アプリが表示している名称
        /// </summary>
        public static string WiredNicConnection { get; } = nameof(WiredNicConnection);

        /// <summary>
        /// 接続成功
        /// </summary>
        public static string ConnectionSuccess { get; } = nameof(ConnectionSuccess);

        /// <summary>
        /// オンライン処理によるAutoＲＯＭアップデートフラグ
        /// </summary>
        public static string AutoROMUpdate { get; } = nameof(AutoROMUpdate);

        /// <summary>
        /// CLS誘導成功後のIP検索に成功したか
        /// </summary>
        public static string CablelessSuccessSearchIP { get; } = nameof(CablelessSuccessSearchIP);

        /// <summary>
        /// サブスク試用版のライセンス取得状態
        /// </summary>
        public static string SubActivationStatus { get; } = nameof(SubActivationStatus);

        /// <summary>
        /// SmartGSでの入力時間
        /// </summary>
        public static string SmartGSTime { get; } = nameof(SmartGSTime);

        /// <summary>
        /// ドライバのインストール時間
        /// </summary>
        public static string DriverInstallTime { get; } = nameof(DriverInstallTime);

        /// <summary>
        /// SetupEndID
        /// </summary>
        public static string SetupEndID { get; } = nameof(SetupEndID);

        /// <summary>
        /// 無線(Infra指定)プリンタ自動検索(パターン１)結果
        /// </summary>
        public static string ResultInductionCableless1 { get; } = nameof(ResultInductionCableless1);

        /// <summary>
        /// 無線(Infra指定)プリンタ自動検索(パターン２)結果
        /// </summary>
        public static string ResultInductionCableless2 { get; } = nameof(ResultInductionCableless2);

        /// <summary>
        /// 実行時アカウントの権限
        /// </summary>
        public static string ExeAccountType { get; } = nameof(ExeAccountType);

        /// <summary>
        /// CLS誘導画面で検出して以降に選択した接続方法
        /// </summary>
        public static string CLSFailSelect { get; } = nameof(CLSFailSelect);

        /// <summary>
        /// トラブルシューティング基本動作
        /// </summary>
        public static string TroubleShootingBase { get; } = nameof(TroubleShootingBase);

        /// <summary>
        /// EPMasterSetupIF
        /// </summary>
        public static string Step2DLRetryCount { get; } = nameof(Step2DLRetryCount);

        /// <summary>
        /// EPMasterSetupIF
        /// </summary>
        public static string Step3DLRetryCount { get; } = nameof(Step3DLRetryCount);

        /// <summary>
        /// 共有の同意状態
        /// </summary>
        public static string ShareAgreement { get; } = nameof(ShareAgreement);

        /// <summary>
        /// USETUP起動後，初めてCLS機器を検出した場合の表示パターン
        /// </summary>
        public static string FirstHitDetectedCLS { get; } = nameof(FirstHitDetectedCLS);

        /// <summary>
        /// アプリの実行タイプ（手動実行の場合は”-“）
        /// </summary>
        public static string ExecuteType { get; } = nameof(ExecuteType);

        /// <summary>
        /// 無線誘導画面の遷移状況
        /// </summary>
        public static string USBConnectInfraGuide { get; } = nameof(USBConnectInfraGuide);

        /// <summary>
        /// CLS誘導失敗後の再検索画面の遷移状況
        /// </summary>
        public static string CLSFailManualGuide { get; } = nameof(CLSFailManualGuide);

        /// <summary>
        /// プリンターのワイヤレス機能ON/OFF状態
        /// </summary>
        public static string WirelessNicState { get; } = nameof(WirelessNicState);

        /// <summary>
        /// ステップ５にて「AP可能状態かチェック」をするか
        /// </summary>
        public static string APPosessionCheck { get; } = nameof(APPosessionCheck);

        /// <summary>
        /// ユーザが実施したSSIDチェックの結果
        /// </summary>
        public static string CLSSsidCheck { get; } = nameof(CLSSsidCheck);

        /// <summary>
        /// CLS検索後，有線もしくは無線で「SSID選択」画面に遷移した際に、ユーザが選択した暗号方式
        /// </summary>
        public static string CLSSelectSsidEncrypt { get; } = nameof(CLSSelectSsidEncrypt);

        /// <summary>
        /// ネットワーク経由でのドライバインストールが試行された回数
        /// </summary>
        public static string DriverInstallNw { get; } = nameof(DriverInstallNw);

        /// <summary>
        /// ・ユーザが選択したドライバをネットワーク経由でインストールするリトライ回数
        /// </summary>
        public static string DriverInstallNwCount { get; } = nameof(DriverInstallNwCount);

        /// <summary>
        /// USB経由でのドライバインストールが試行された回数
        /// </summary>
        public static string DriverInstallUSB { get; } = nameof(DriverInstallUSB);

        /// <summary>
        /// USB経由でのドライバインストールが試行された回数
        /// </summary>
        public static string DriverInstallFriendly { get; } = nameof(DriverInstallFriendly);

        /// <summary>
        /// ドライバインストール処理でE1103のエラーにて終了した回数
        /// </summary>
        public static string DriverInstallErrorAPI { get; } = nameof(DriverInstallErrorAPI);

        /// <summary>
        /// ドライバインストール処理でE1306のエラーにて終了した回数
        /// </summary>
        public static string DriverInstallErrorLog { get; } = nameof(DriverInstallErrorLog);

        /// <summary>
        /// プリンター側が受信したPC接続時に使用されたSSID
        /// </summary>
        public static string SignalSsidByPrinter { get; } = nameof(SignalSsidByPrinter);

        /// <summary>
        /// PC側が受信したSSIDの値
        /// </summary>
        public static string SignalSsidByPC { get; } = nameof(SignalSsidByPC);

        /// <summary>
        /// プリンターが認識するAPへのPC接続時にSSIDが複数存在した場合、【SSID選択】画面を表示するか・しないか
        /// </summary>
        public static string SSIDSelectViewSameAP { get; } = nameof(SSIDSelectViewSameAP);

        /// <summary>
        /// プリンターが認識するAPへのPC接続試行回数
        /// </summary>
        public static string CLSAPSearchByPrinter { get; } = nameof(CLSAPSearchByPrinter);

        /// <summary>
        /// 同意操作にて「ワイヤレスネットワークの情報をメーカーへ送信する」を選択した際の送信先サーバの応答結果
        /// </summary>
        public static string CLSGetPasswordFromProfile { get; } = nameof(CLSGetPasswordFromProfile);

        /// <summary>
        /// オンライン処理によるEPMasterSetupでのダウンロードデータの総容量（MB）
        /// </summary>
        public static string EPMasterSetupDLSize { get; } = nameof(EPMasterSetupDLSize);

        /// <summary>
        /// オンライン処理によるEPMasterSetupでのダウンロードデータの総所要時間（sec）
        /// </summary>
        public static string EPMasterSetupDLTime { get; } = nameof(EPMasterSetupDLTime);

        /// <summary>
        /// 確定したEPプリンターをどのパターンで設定している状態か
        /// </summary>
        public static string CondfirmedEPPrinter { get; } = nameof(CondfirmedEPPrinter);

        /// <summary>
        /// CLS Search Num (IJ:IJ Printer Setting)
        /// </summary>
        public static string FirstSearchCLSIJ { get; } = nameof(FirstSearchCLSIJ);

        /// <summary>
        /// Wifi(Infra) による接続で見つかったプリンタの台数 (IJ Printer Setting)
        /// </summary>
        public static string FirstSearchWifiInfraIJ { get; } = nameof(FirstSearchWifiInfraIJ);

        /// <summary>
        /// USB での接続で見つかったプリンタの台数 (IJ Printer Setting)
        /// </summary>
        public static string FirstSearchUSBIJ { get; } = nameof(FirstSearchUSBIJ);

        /// <summary>
        /// Wifi(Direct) による接続で見つかったプリンタの台数 (IJ Printer Setting)
        /// </summary>
        public static string FirstSearchDirectIJ { get; } = nameof(FirstSearchDirectIJ);

        /// <summary>
        /// 所望のIPアドレスをリスト化可能なインターフェースが見つかったプリンタの台数 (IJ Printer Setting) 
        /// </summary>
        public static string FirstSearchResultsListIJ { get; } = nameof(FirstSearchResultsListIJ);

        /// <summary>
        /// 有線(Infra) による接続で見つかったプリンタの台数 (IJ Printer Setting)
        /// </summary>
        public static string FirstSearchWiredInfraIJ { get; } = nameof(FirstSearchWiredInfraIJ);

        /// <summary>
        /// CLS Search Num (EP)
        /// </summary>
        public static string FirstSearchCLSEP { get; } = nameof(FirstSearchCLSEP);

        /// <summary>
        /// Wifi(Infra) による接続で見つかったプリンタの台数 (EP)
        /// </summary>
        public static string FirstSearchWifiInfraEP { get; } = nameof(FirstSearchWifiInfraEP);

        /// <summary>
        /// USB による接続で見つかったプリンタの台数 (EP)
        /// </summary>
        public static string FirstSearchUSBEP { get; } = nameof(FirstSearchUSBEP);

        /// <summary>
        /// Wifi(Direct) による接続で見つかったプリンタの台数 (EP)
        /// </summary>
        public static string FirstSearchDirectEP { get; } = nameof(FirstSearchDirectEP);

        /// <summary>
        /// 所望のIPアドレスをリスト化可能なインターフェースが見つかったプリンタの台数 (EP)
        /// </summary>
        public static string FirstSearchResultsListEP { get; } = nameof(FirstSearchResultsListEP);

        /// <summary>
        /// 有線(Infra) による接続で見つかったプリンタの台数 (EP)
        /// </summary>
        public static string FirstSearchWiredInfraEP { get; } = nameof(FirstSearchWiredInfraEP);

        /// <summary>
        /// 固有機能セットアップの失敗状態
        /// </summary>
        public static string EPMasterSetupFail { get; } = nameof(EPMasterSetupFail);

        #endregion
    }
}
