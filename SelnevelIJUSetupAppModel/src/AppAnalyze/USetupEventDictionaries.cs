/*
 * Builds the GA parameter tables for the setup app's usage events. The static key properties
 * resolve each parameter and page action name once through UsageInfoCollector.EnsureUsageInfoKey
 * in the gaparam category. GaParamDictionary maps each event name to a lambda that runs only when
 * the event is raised. Each lambda reads the values UsageInfoCollector has recorded so far, and
 * the latest ViewActivity in ActivityHistory, at that moment. It returns a new table, or null to
 * drop the event. The private helpers turn a view model name and its last executed command into a
 * page action string, count commands, and map stored enums and flags to the strings that are sent.
 * EventNameList is filled by reflection over the string properties of USetupViewModelConstants.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.MSetup.WPF.AppModel.AppAnalyze;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Selnevel.IJ.USetup.AppModel.AppAnalyze
{
    /// <summary>
    /// USetup向けのGA送信値を制御するクラス
    /// </summary>
    public class USetupEventDictionaries
    {
        /// <summary> イベント名 </summary>
        public static string EventParam_name { get; } = UsageInfoCollector.EnsureUsageInfoKey(
               UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_name");
        /// <summary> ページタイトル </summary>
        public static string EventParam_pagetitle { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_pagetitle");
        /// <summary> ページロケーション </summary>
        public static string EventParam_pagelocation { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_pagelocation");
        /// <summary> pageaction </summary>
        public static string EventParam_page_action { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_page_action");
        /// <summary> 前画面滞在時間 </summary>
        public static string EventParam_time { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_time");
        /// <summary> プリンタ名 </summary>
        public static string EventParam_printer_name { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_printer_name");
        /// <summary> 接続IF </summary>
        public static string EventParam_interface { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_interface");
        /// <summary> SSIDの周波数 </summary>
        public static string EventParam_ssid_frequency { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_ssid_frequency");
        /// <summary> SSIDの重複数 </summary>
        public static string EventParam_ssid_count { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_ssid_count");
        /// <summary> WifiNicの情報 </summary>
        public static string EventParam_wifi_nic_state { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_wifi_nic_state");
        /// <summary> 有線LanNicの情報 </summary>
        public static string EventParam_wired_nic_state { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_wired_nic_state");
        /// <summary> 有線Nicのip情報 </summary>
        public static string EventParam_wifi_nic_ip { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_wifi_nic_ip");
        /// <summary> プリンタのSSIDの強度 </summary>
        public static string EventParam_signal_cls { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_signal_cls");
        /// <summary> プリンタに接続しているSSIDの強度 </summary>
        public static string EventParam_signal_ssid_by_printer { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_signal_ssid_by_printer");
        /// <summary> プリンタが選択しているSSIDの強度 </summary>
        public static string EventParam_signal_select_ssid_by_printer { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_signal_select_ssid_by_printer");
        /// <summary> PCが選択しているSSIDの強度 </summary>
        public static string EventParam_signal_ssid_by_pc { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_signal_ssid_by_pc");
        /// <summary> 詳細 </summary>
        public static string EventParam_detail { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_detail");
        /// <summary> result </summary>
        public static string EventParam_result { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_result");
        /// <summary> 取扱説明書_オンライン </summary>
        public static string EventParam_manual_open { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_manual_open");
        /// <summary> 位置情報設定ページの表示 </summary>
        public static string EventParam_setting_open { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_setting_open");
        /// <summary> 接続先の暗号方式 </summary>
        public static string EventParam_encrypt_scheme { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_encrypt_scheme");
        /// <summary> プリンター検索結果 </summary>
        public static string EventParam_execute_count { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_execute_count");
        /// <summary> プリンター機種情報 </summary>
        public static string EventParam_type { get; set; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "EventParam_type");

        /// <summary> 次へボタンを押した場合の値 </summary>
        public static string PageAction_next { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_next");
        /// <summary> 次へボタンを押したが表示されている画面は次行きとは異なる場合の値 </summary>
        public static string PageAction_nextsub { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_nextsub");
        /// <summary> 戻るボタンを押した場合の値 </summary>
        public static string PageAction_back { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_back");
        /// <summary> 最初へ戻るボタンを押した場合の値 </summary>
        public static string PageAction_backtop { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_backtop");
        /// <summary> キャンセルボタンを押した場合の値 </summary>
        public static string PageAction_cancel { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_cancel");
        /// <summary> キャンセルボタンを押してセットアップを終了した場合の値 </summary>
        public static string PageAction_quit { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_quit");
        /// <summary> はい（WiredCopyに対しての回答）を押した場合の値 </summary>
        public static string PageAction_next_yes { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_next_yes");
        /// <summary> いいえ（WiredCopyに対しての回答）を押した場合の値 </summary>
        public static string PageAction_next_no { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_next_no");
        /// <summary> 自動遷移の場合の値 </summary>
        public static string PageAction_auto { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_auto");
        /// <summary> 自動遷移の場合の値(汎用) </summary>
        public static string PageAction_autosub { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_autosub");
        /// <summary> 自動遷移の場合の値(口頭案内用マニュアル表示) </summary>
        public static string PageAction_autosub1 { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_autosub1");
        /// <summary> 自動遷移の場合の値(口頭案内ダイアログ表示) </summary>
        public static string PageAction_autosub2 { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_autosub2");
        /// <summary> okを押した場合の値 </summary>
        public static string PageAction_ok { get; } = UsageInfoCollector.EnsureUsageInfoKey(
              UsageInfoCollector.UsageInfoCategoryGaparam, "PageAction_ok");

        /// <summary>
        /// EventNameの一覧
        /// </summary>
        public static IReadOnlyList<object> EventNameList { get; } = GetEventNameList();

        /// <summary>
        /// Usageinfoを格納したディクショナリ
        /// </summary>
        public static IReadOnlyDictionary<string, Func<Dictionary<string, object>>> GaParamDictionary { get; } =
            new Dictionary<string, Func<Dictionary<string, object>>>
        {
            {
                USetupViewModelConstants.Eventname_pageview, () =>
                {
                    // Every view event reads the most recent activity in the history; with an
                    // empty history the event is dropped by returning null.
                    var targetActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    // The history is copied to a list and its last element taken, so the event
                    // always describes the view the user was on last, not the first one recorded.
                    if (targetActivity == null)
                    {
                        // Returning null rather than an empty table tells the caller that nothing
                        // should be sent for this pageview.
                        return null;
                    }

                    // The screen id from ShowScreenId is used for both the page title and the page
                    // location, and the empty default makes a missing key look the same as an
                    // empty id.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowScreenId", string.Empty);
                    // The action depends on both the last view's model name and its last executed
                    // command; the same command name can map to different actions on different
                    // views.
                    var pageAction = GetActionFromLastActivity(targetActivity);
                    // A screen id with no mapped action for its last command yields an empty
                    // action, and the pageview is then skipped rather than sent without an action.
                    if (string.IsNullOrEmpty(pageTitleOrLocation) || string.IsNullOrEmpty(pageAction))
                    {
                        // Both the screen id and the action are checked before any other helper
                        // runs, so a dropped pageview costs no further usage reads.
                        return null;
                    }

                    // The collection initializer calls Add for each pair, so two parameter
                    // properties resolving to the same key string would throw here. The manual and
                    // setting counts are added even when their helpers return an empty string for
                    // views they do not track.
                    return new Dictionary<string, object>
                    {
                        { EventParam_name, USetupViewModelConstants.Eventname_pageview },
                        { EventParam_page_action, pageAction },
                        { EventParam_time, GetDisplayTimeSeconds(targetActivity) },
                        { EventParam_pagetitle, pageTitleOrLocation },
                        { EventParam_pagelocation, pageTitleOrLocation },
                        { EventParam_printer_name, GetTargetPrinterName() },
                        { EventParam_manual_open, GetManualOpenCountFromLastActivity(targetActivity) },
                        { EventParam_setting_open, GetSettingOpenCountFromLastActivity(targetActivity) },
                    };
                }
            },
            {
                USetupViewModelConstants.Eventname_popupview, () =>
                {
                    // Same last-activity lookup as the pageview, so a popup is attributed to the
                    // view that opened it.
                    var targetActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    if (targetActivity == null)
                    {
                        return null;
                    }

                    // Popups use ShowPopupType as their title and location instead of the screen
                    // id.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowPopupType", string.Empty);
                    // The popup helper has its own table of view names and commands, separate from
                    // the pageview mapping, so the same last command can give a different action
                    // here.
                    var pageAction = GetPopupActionFromLastActivity(targetActivity);
                    // The popup type and the mapped popup action must both be present, otherwise
                    // no popupview is sent.
                    if (string.IsNullOrEmpty(pageTitleOrLocation) || string.IsNullOrEmpty(pageAction))
                    {
                        // Null again marks the popupview as not to be sent.
                        return null;
                    }

                    // Unlike the pageview, no stay time or location setting count is sent; the
                    // manual count comes from the popup-specific helper.
                    return new Dictionary<string, object>
                    {
                        { EventParam_name, USetupViewModelConstants.Eventname_popupview },
                        { EventParam_page_action, pageAction },
                        { EventParam_pagetitle, pageTitleOrLocation },
                        { EventParam_pagelocation, pageTitleOrLocation },
                        { EventParam_printer_name, GetTargetPrinterName() },
                        { EventParam_manual_open, GetPopupManualOpenCountFromLastActivity(targetActivity) },
                    };
                }
            },
            {
                USetupViewModelConstants.Eventname_dialogview, () =>
                {
                    // A dialogview is tied to the last recorded activity, just as pageview and
                    // popupview are.
                    var targetActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    if (targetActivity == null)
                    {
                        return null;
                    }

                    // The message box type stored under ShowMessageBoxType serves as both title
                    // and location.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowMessageBoxType", string.Empty);
                    // Only OK and Cancel message box commands on the listed views give an action,
                    // so other commands on those views drop the event.
                    var pageAction = GetDialogActionFromLastActivity(targetActivity);
                    // Only the listed views with an OK or Cancel message box command produce a
                    // dialog action; anything else suppresses the dialogview.
                    if (string.IsNullOrEmpty(pageTitleOrLocation) || string.IsNullOrEmpty(pageAction))
                    {
                        // An empty title or action ends the event here with null.
                        return null;
                    }

                    // A dialogview carries no time or count fields, only name, action, title,
                    // location and printer.
                    return new Dictionary<string, object>
                    {
                        { EventParam_name, USetupViewModelConstants.Eventname_dialogview },
                        { EventParam_page_action, pageAction },
                        { EventParam_pagetitle, pageTitleOrLocation },
                        { EventParam_pagelocation, pageTitleOrLocation },
                        { EventParam_printer_name, GetTargetPrinterName() },
                    };
                }
            },
            {
                USetupViewModelConstants.Eventname_setupsuccess, () => 
                {
                    // No null return exists on this path, so a setupsuccess event is always built,
                    // even when the usage values it reads are missing.
                    var paramTable = new Dictionary<string, object>();

                    // 固定パラメータの設定
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_setupsuccess);
                    // The printer name is the recorded TargetDeviceID, or an empty string if none
                    // was stored.
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());
                    // The time covers the span from the first activity to the first visit of the
                    // finish view, in whole seconds, and is "0" if that view was never reached.
                    paramTable.Add(EventParam_time, GetTotalTimeSeconds());
                    // The interface is added only when no EP master setup result has been
                    // recorded, matching the fallback branch of the setup end event.
                    if (UsageInfoCollector.ExtractUsageInfoValue("IsEPMasterSetupSuccess") == null)
                    {
                        // SelectedIFStr is read with an empty default, so the interface field is
                        // present but empty when no interface was recorded.
                        paramTable.Add(EventParam_interface, UsageInfoCollector.ExtractUsageInfoValueStr("SelectedIFStr", string.Empty));
                    }

                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_setupend, () =>
                {
                    // setupend uses ShowViewContentsId, not ShowScreenId, as its page identity.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId", string.Empty);
                    if (string.IsNullOrEmpty(pageTitleOrLocation))
                    {
                        // Without a view contents id the setupend event is not sent at all.
                        return null;
                    }

                    // The fixed fields go in first; result, interface and time are added afterward
                    // depending on the recorded values.
                    var paramTable = new Dictionary<string, object>();
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_setupend);
                    paramTable.Add(EventParam_pagetitle, pageTitleOrLocation);
                    paramTable.Add(EventParam_pagelocation, pageTitleOrLocation);
                    // The printer name helper is shared by most events, so they all report the
                    // same device id.
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());

                    // resultの設定
                    var isEPMasterSetupSuccess = UsageInfoCollector.ExtractUsageInfoValue("IsEPMasterSetupSuccess");
                    // The value is boxed; only a real bool selects success or failed, and null or
                    // any other type falls through to the screen id check.
                    if (isEPMasterSetupSuccess is bool && (bool)isEPMasterSetupSuccess)
                    {
                        // A recorded true EP master result is reported as success regardless of
                        // which screen was shown.
                        paramTable.Add(EventParam_result, "success");
                    }
                    else if (isEPMasterSetupSuccess is bool && !(bool)isEPMasterSetupSuccess)
                    {
                        // A recorded false is reported as failed, and no interface field is added
                        // on this branch.
                        paramTable.Add(EventParam_result, "failed");
                    } 
                    else
                    {
                        // With no EP master setup result recorded, success is inferred only from
                        // the finish screen id "3-8u-1"; any other screen id counts as failed. The
                        // interface is reported only on this path.
                        paramTable.Add(EventParam_result, pageTitleOrLocation == "3-8u-1" ? "success" : "failed");
                        // The interface here matches the one the setupsuccess event adds under the
                        // same condition.
                        paramTable.Add(EventParam_interface, UsageInfoCollector.ExtractUsageInfoValueStr("SelectedIFStr", string.Empty));
                    }

                    // The last activity is looked up after the result fields, so the time
                    // describes the view shown when setupend was raised.
                    var targetActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    // targetActivity may be null here because no null check is made;
                    // GetDisplayTimeSeconds then returns "0".
                    paramTable.Add(EventParam_time, GetDisplayTimeSeconds(targetActivity));
                    // The returned table always has name, title, location, printer, result and
                    // time, and it has an interface only on the fallback branch.
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_cls_inputpass, () =>
                {
                    // The cableless base table already holds the name, signal, frequency, SSID
                    // count, NIC states, IP setting and printer; this event adds the encryption
                    // scheme and the check result.
                    var paramTable = CreateParamTableCableless(USetupViewModelConstants.Eventname_cls_inputpass);
                    // A nullable cast of the boxed value: a missing key gives null, while a value
                    // of another type would throw an InvalidCastException.
                    var connectSSIDEncrypt = (ApPassAuthentication?)UsageInfoCollector.ExtractUsageInfoValue("ConnectedSsidEncrypt");
                    // The helper maps the connected AP's authentication to NONE, WPA_WPA2 or WPA3,
                    // and to an empty string for null or an unlisted value.
                    paramTable.Add(EventParam_encrypt_scheme, GetConectSSIDEncryptScheme(connectSSIDEncrypt));
                    // SsidCheck is cast the same way as the encryption value, so null gives the
                    // default branch below.
                    var ssidCheckResult = (InputPaswordCheckResult?)UsageInfoCollector.ExtractUsageInfoValue("SsidCheck");
                    // The empty default stays when no case matches, and the result key is still
                    // sent.
                    var result = string.Empty;
                    // A null or unmapped check result leaves result as the empty string, which is
                    // still added to the table.
                    switch (ssidCheckResult)
                    {
                        // SSIDNotCheck is reported as "WPA3Skip", not under its own name;
                        // PasswordNotInput has no case in this switch, so it gives an empty
                        // result.
                        case InputPaswordCheckResult.SSIDNotCheck:
                            result = "WPA3Skip";
                            break;
                        case InputPaswordCheckResult.NotDetectSSID:
                            result = "NotDetectSSID";
                            break;
                        case InputPaswordCheckResult.PasswordError:
                            result = "PasswordError";
                            break;
                        case InputPaswordCheckResult.PasswordFormatError:
                            result = "PasswordFormatError";
                            break;
                        case InputPaswordCheckResult.SuccessConnect:
                            result = "SuccessConnect";
                            break;
                        case InputPaswordCheckResult.NotNeedInputPassword:
                            result = "NotNeedInputPassword";
                            break;
                        default:
                            break;
                    }

                    // Added last so the result sits alongside the shared cableless fields in the
                    // same table.
                    paramTable.Add(EventParam_result, result);
                    // This event never returns null, since every branch above ends with a table.
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_cls_inputpassskip, () =>
                {
                    // 固定パラメータの設定
                    var paramTable = new Dictionary<string, object>();
                    // The skip event records only that the step was skipped and for which printer.
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_cls_inputpassskip);
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());
                    // No signal or NIC fields are sent for a skip, unlike the password input
                    // event.
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_detect_target_cls_printer_result, () =>
                {
                    // 固定パラメータの設定
                    var paramTable = new Dictionary<string, object>();
                    // This event reports whether the cableless printer was detected, through the
                    // detail field.
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_detect_target_cls_printer_result);
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());
                    // IsDetectCLSPrinter is sent in its string form, and is empty when nothing was
                    // recorded.
                    paramTable.Add(EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("IsDetectCLSPrinter", string.Empty));
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_setup_share_agreement, () =>
                {
                    // 固定パラメータの設定
                    var paramTable = new Dictionary<string, object>();
                    // The share agreement event has no printer field; it only reports the stored
                    // agreement flag.
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_setup_share_agreement);
                    // The IsSaveShareAgree value is sent as its string form, with an empty string
                    // when absent.
                    paramTable.Add(EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("IsSaveShareAgree", string.Empty));
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_unsupport_printer_detect, () =>
                {
                    // The screen shown when the unsupported printer was found becomes the page
                    // title and location.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowScreenId", string.Empty);
                    if (string.IsNullOrEmpty(pageTitleOrLocation))
                    {
                        return null;
                    }

                    // The event needs both a screen id and an unsupported printer id; either
                    // missing drops it.
                    var unSupportPrinterName = GetLastDetectUnsupportPrinterName();
                    // The device id of the last entry in the unsupported list is the one reported.
                    if (string.IsNullOrEmpty(unSupportPrinterName))
                    {
                        return null;
                    }

                    // Only name, title, location and the unsupported device id are sent; the
                    // printer name field is left out.
                    var paramTable = new Dictionary<string, object>();
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_unsupport_printer_detect);
                    paramTable.Add(EventParam_pagetitle, pageTitleOrLocation);
                    paramTable.Add(EventParam_pagelocation, pageTitleOrLocation);
                    // The detail carries the unsupported device id rather than the target
                    // printer's.
                    paramTable.Add(EventParam_detail, unSupportPrinterName);
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_location_access_denied, () =>
                {
                    // The location access denied event is keyed to the view contents id, like
                    // setupend.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId", string.Empty);
                    if (string.IsNullOrEmpty(pageTitleOrLocation))
                    {
                        return null;
                    }

                    // The table holds only identity fields; the denial itself is implied by the
                    // event name.
                    var paramTable = new Dictionary<string, object>();
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_location_access_denied);
                    paramTable.Add(EventParam_pagetitle, pageTitleOrLocation);
                    paramTable.Add(EventParam_pagelocation, pageTitleOrLocation);
                    // No printer name is included for this event.
                    return paramTable;
                }
            },
            {
                ViewModelConstants.Eventname_cls_select_ssid_check, () =>
                {
                    // The SSID check event builds its own table instead of the cableless base, so
                    // it carries no signal or NIC fields.
                    var paramTable = new Dictionary<string, object>();
                    paramTable.Add(EventParam_name, ViewModelConstants.Eventname_cls_select_ssid_check);
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());
                    // This reads a different enum from the password input event, ApPassAuth rather
                    // than ApPassAuthentication, and its mapping includes "OPEN" and "WPA2_WPA3".
                    var selectSSIDEncrypt = (ApPassAuth?)UsageInfoCollector.ExtractUsageInfoValue("SelectSsidEncrypt");
                    paramTable.Add(EventParam_encrypt_scheme, GetSelectSSIDEncryptScheme(selectSSIDEncrypt));
                    // The SSID check result is read before the flag, but it is used only when the
                    // next button flag is true.
                    var ssidCheckResult = (InputPaswordCheckResult?)UsageInfoCollector.ExtractUsageInfoValue("SsidCheck");
                    // Stays empty until a branch below sets it.
                    var result = string.Empty;
                    // The boxed flag is cast to bool?, so a missing value gives null, while a
                    // stored value of another type would throw an InvalidCastException.
                    var isPushNextInputPassword = (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsPushNextInputPassword");
                    // With no value recorded the table is sent without a result field.
                    if (!isPushNextInputPassword.HasValue)
                    {
                        // 何も入力せずに画面遷移させることはないが、念の為ハンドリングしておく
                        return paramTable;
                    }

                    // Only a true flag reaches the check result switch, so a recorded SSID check
                    // result is ignored whenever the flag is false.
                    if (isPushNextInputPassword.HasValue && isPushNextInputPassword.Value)
                    {
                        switch (ssidCheckResult)
                        {
                            case InputPaswordCheckResult.SSIDNotCheck:
                                result = "WPA3Skip";
                                break;
                            case InputPaswordCheckResult.NotDetectSSID:
                                result = "NotDetectSSID";
                                break;
                            case InputPaswordCheckResult.PasswordError:
                                result = "PasswordError";
                                break;
                            case InputPaswordCheckResult.PasswordFormatError:
                                result = "PasswordFormatError";
                                break;
                            // This switch, unlike the password input event's, maps
                            // PasswordNotInput as well.
                            case InputPaswordCheckResult.PasswordNotInput:
                                // 念の為ハンドリングしておく
                                result = "PasswordNotInput";
                                break;
                            case InputPaswordCheckResult.SuccessConnect:
                                result = "SuccessConnect";
                                break;
                            case InputPaswordCheckResult.NotNeedInputPassword:
                                result = "NotNeedInputPassword";
                                break;
                            // Unlike the password input event, an unknown check result drops the
                            // whole event here.
                            default:
                                // Returning null here drops the event even though the name,
                                // printer and scheme were already filled in.
                                return null;
                        }
                    }
                    else
                    {
                        // A false value means the next button was not pushed, so the result is
                        // recorded as not input regardless of the SSID check.
                        result = "PasswordNotInput";
                    }

                    // The result is added only when the flag was recorded, and it is either a
                    // mapped check result or "PasswordNotInput".
                    paramTable.Add(EventParam_result, result);
                    return paramTable;
                }
            },
            {
                ViewModelConstants.Eventname_printer_search_result, () =>
                {
                    // Holds the base creator found in EventDictionaries; it is only assigned
                    // through the out parameter of TryGetValue.
                    Func<Dictionary<string, object>> paramTableCreator = null;
                    // The base entry in EventDictionaries builds the common printer search result
                    // fields; this entry only appends the printer type. If the base dictionary is
                    // null, the null-conditional yields null, which is not false, so the check
                    // passes and paramTableCreator stays null.
                    if (EventDictionaries.GaParamDictionary?.TryGetValue(ViewModelConstants.Eventname_printer_search_result, out paramTableCreator) == false)
                    {
                        // A base dictionary without this event name suppresses the event here too.
                        return null;
                    }

                    // Only a missing key in a non-null base dictionary returns early; the base
                    // creator may itself return null, and the Add calls below then expect a table.
                    var paramTable = paramTableCreator();
                    // The stored value is compared by type and not converted, so a string "EP"
                    // would not count as a printer type.
                    var selectedType = UsageInfoCollector.ExtractUsageInfoValue("TargetPrinterType");
                    // TargetPrinterType is boxed as object; the "is" test keeps any other stored
                    // type, or no value, from being cast. Ep gives "EP", Ij gives "IJ", and any
                    // other value adds no type field.
                    if (selectedType is PrinterType && (PrinterType)selectedType == PrinterType.EP)
                    {
                        // EP is checked first, so the IJ check below runs only when the type is
                        // missing, is not a PrinterType, or is not EP.
                        paramTable.Add(EventParam_type, "EP");
                    }
                    else
                    {
                        // Rereads the same key, so the result matches the value read above unless
                        // it changed between the two reads.
                        selectedType = UsageInfoCollector.ExtractUsageInfoValue("TargetPrinterType");
                        // Like the EP check, this applies only when the boxed value really is a
                        // PrinterType.
                        if (selectedType is PrinterType && (PrinterType)selectedType == PrinterType.IJ)
                        {
                            // IJ sets the type field; any other PrinterType value leaves the table
                            // without one.
                            paramTable.Add(EventParam_type, "IJ");
                        }
                    }

                    // Returns the base table with at most one type field added.
                    return paramTable;
                }
            },
            {
                ViewModelConstants.Eventname_search_result_list, () =>
                {
                    // The search result list event is keyed to ShowScreenId, like the pageview.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowScreenId", string.Empty);
                    if (string.IsNullOrEmpty(pageTitleOrLocation))
                    {
                        // A missing screen id drops the event before the search counts are read.
                        return null;
                    }

                    // Title and location are filled from the same screen id, as in the other page
                    // events.
                    var paramTable = new Dictionary<string, object>();
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_search_result_list);
                    paramTable.Add(EventParam_pagetitle, pageTitleOrLocation);
                    paramTable.Add(EventParam_pagelocation, pageTitleOrLocation);

                    // The type field is added only when at least one count is nonzero and the last
                    // view is one of the two search success screens.
                    var searchListResult = GetPrinterSearchListResult();
                    // An empty string from the helper means no type field; "IJOnly", "EPOnly" or
                    // "IJEP" are added as they are.
                    if (!string.IsNullOrEmpty(searchListResult))
                    {
                        paramTable.Add(EventParam_type, searchListResult);
                    }

                    // The table always holds name, title and location, plus the type when the
                    // counts allow it.
                    return paramTable;
                }
            },
            {
                ViewModelConstants.Eventname_ep_printer_detect, () =>
                {
                    // The EP printer detect event uses ShowViewContentsId for its page identity.
                    var pageTitleOrLocation = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId", string.Empty);
                    if (string.IsNullOrEmpty(pageTitleOrLocation))
                    {
                        return null;
                    }

                    // The table holds only identity fields and the printer name; nothing about the
                    // detected printer beyond its id is sent.
                    return new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_ep_printer_detect },
                        { EventParam_pagetitle, pageTitleOrLocation },
                        { EventParam_pagelocation, pageTitleOrLocation },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };
                }
            },
            {
                USetupViewModelConstants.Eventname_epmastersetup_execute_result, () =>
                {
                    // 固定パラメータの設定
                    var paramTable = new Dictionary<string, object>();
                    // The execute result event is always built; only its result field is optional.
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_epmastersetup_execute_result);
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());

                    // The nullable cast means a missing flag gives null, while a stored non-bool
                    // would throw.
                    var isEPMsetupAlreadyExecuted = (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsEPMsetupAlreadyExecuted");
                    // A null value is treated like false, so the recorded execute result is used.
                    if (isEPMsetupAlreadyExecuted.HasValue && isEPMsetupAlreadyExecuted.Value)
                    {
                        // EPMasterSetupが起動中の時にEPMasterSetupを起動しようとした場合はここの処理を通る
                        paramTable.Add(EventParam_result, "failed_running");
                    }
                    else
                    {
                        // The stored execute result is passed on as it is, so its wording depends
                        // on whatever string was recorded.
                        var ePMSetupExecuteResult = UsageInfoCollector.ExtractUsageInfoValueStr("EPMSetupExecuteResult", string.Empty);
                        // An empty execute result omits the result field instead of sending an
                        // empty value.
                        if (!string.IsNullOrEmpty(ePMSetupExecuteResult))
                        {
                            // Only a non-empty result is added, so an event without a recorded
                            // result still goes out with name and printer.
                            paramTable.Add(EventParam_result, ePMSetupExecuteResult);
                        }
                    }

                    // The table holds the name and printer, plus at most one result value.
                    return paramTable;
                }
            },
            {
                USetupViewModelConstants.Eventname_epmastersetup_fail, () =>
                {
                    // 固定パラメータの設定
                    var paramTable = new Dictionary<string, object>();
                    // The fail event, like the execute result event, is never suppressed.
                    paramTable.Add(EventParam_name, USetupViewModelConstants.Eventname_epmastersetup_fail);
                    paramTable.Add(EventParam_printer_name, GetTargetPrinterName());

                    // EPMasterSetupFail is read in string form with an empty default.
                    var detail = UsageInfoCollector.ExtractUsageInfoValueStr("EPMasterSetupFail", string.Empty);
                    if (!string.IsNullOrEmpty(detail))
                    {
                        // The failure detail goes into the shared detail field only when something
                        // was recorded.
                        paramTable.Add(EventParam_detail, detail);
                    }

                    return paramTable;
                }
            },
        };

        /// <summary>
        /// Shared body for cableless events; the SSID count defaults to "0" when not recorded,
        /// while the other signal values default to empty.
        /// </summary>
        private static Dictionary<string, object> CreateParamTableCableless(string eventName) =>
            new Dictionary<string, object>
            {
                { EventParam_name,                          eventName},     // イベント名
                { EventParam_signal_cls,                    UsageInfoCollector.ExtractUsageInfoValueStr("SignalLevelOfClsPrinter", string.Empty)},     // プリンタのSSIDの強度
                { EventParam_ssid_frequency,                GetSsidFrequency()},     // SSIDの周波数
                { EventParam_ssid_count,                    UsageInfoCollector.ExtractUsageInfoValueStr("SameSsidCount", "0")},     // SSIDの重複数
                { EventParam_printer_name,                  GetTargetPrinterName() },     // プリンタ名
                { EventParam_wifi_nic_state,                GetWifiNicState()},     // WifiNicの情報
                { EventParam_wired_nic_state,               GetWiredLanNicState()},     // wiredNicの情報（イーサネット）
                { EventParam_signal_ssid_by_printer,        UsageInfoCollector.ExtractUsageInfoValueStr("ConnectedSsidSignal", string.Empty)},     // プリンタに接続しているSSIDの強度
                { EventParam_signal_select_ssid_by_printer, UsageInfoCollector.ExtractUsageInfoValueStr("SelectSsidSignal", string.Empty)},     // プリンタが選択しているSSIDの強度
                { EventParam_signal_ssid_by_pc,             UsageInfoCollector.ExtractUsageInfoValueStr("SignalLevelOfTargetAP", string.Empty)},     // PCが選択しているSSIDの強度
                { EventParam_wifi_nic_ip,                   GetNicIpSetting()}, // Wi-Fiの固定IP設定有無
            };

        /// <summary>
        /// 対象のプリンタ名（プリンタのDeviceID）を GA送信値形式に取り出して返す
        /// </summary>
        /// <returns>対象のプリンタ名（プリンタのDeviceID）</returns>
        private static string GetTargetPrinterName()
        {
            // 対象のプリンタ
            var targetDeviceId = UsageInfoCollector.ExtractUsageInfoValueStr("TargetDeviceID", string.Empty);
            // The DeviceID string is returned unchanged, so a missing TargetDeviceID shows up as
            // an empty printer name in every event that uses this helper.
            return targetDeviceId;
        }

        /// <summary>
        /// 非対応プリンタの最後に検出を行ったプリンタ名（プリンタのDeviceID）を GA送信値形式に取り出して返す
        /// </summary>
        /// <returns>対象のプリンタ名（プリンタのDeviceID）</returns>
        private static string GetLastDetectUnsupportPrinterName()
        {
            // Stays empty when the usage value is absent or not an IList<object>.
            var lastDetectUnsupportPrinterDeviceId = string.Empty;
            // UnSupportDeviceIDList is read as a raw object so its type can be tested before use.
            var valueObj = UsageInfoCollector.ExtractUsageInfoValue("UnSupportDeviceIDList");

            // The pattern match takes only collections that implement IList<object>; a list typed
            // with IPrinter as its element type would not match.
            if (valueObj is IList<object> unsupportPrinters)
            {
                // Entries that are not IPrinter become null device ids rather than being skipped.
                var unSupportPrinterIdList = unsupportPrinters.ToList()?.ConvertAll(p => (p as IPrinter)?.DeviceID);
                if (unSupportPrinterIdList != null)
                {
                    // Last() throws on an empty list; a list that is present but empty is not
                    // guarded here.
                    lastDetectUnsupportPrinterDeviceId = unSupportPrinterIdList.Last();
                }
            }

            // The returned id is the DeviceID of the last list entry, which can be null if that
            // entry was not an IPrinter.
            return lastDetectUnsupportPrinterDeviceId;
        }

        /// <summary> セットアップ成功にかかった時間を取得する </summary>
        /// <returns>セットアップにかかった時間</returns>
        private static string GetTotalTimeSeconds()
        {
            // 今まで遷移してきたViewModelの情報リスト
            var firstActivity = ActivityHistory.ListAllAsReadOnly().FirstOrDefault(va => va.ViewModelName == "UsFinishSetupViewModel");
            // The first activity whose view model is UsFinishSetupViewModel is used, so a repeated
            // visit to the finish view does not lengthen the reported time.
            if (firstActivity != null)
            {
                // The predicate always matches, so this is the first activity in the history.
                var activity = ActivityHistory.ListAllAsReadOnly().FirstOrDefault(va => true);
                // For example, a start at 10:00:00 and a finish view reached at 10:03:20.8 give
                // 200.8 seconds, reported as "200" because the int cast truncates.
                return ((int)(firstActivity.NavigateTime - activity.NavigateTime).TotalSeconds).ToString();
            }

            // ここを通ることはないが、念の為送信値を定義しておく
            return "0";
        }

        /// <summary> 最後のViewから次画面に遷移するまでの時間を取得する </summary>
        /// <param name="lastActivity">最後のViewの情報</param>
        /// <returns>最後のViewから次画面に遷移するまでの時間</returns>
        private static string GetDisplayTimeSeconds(ViewActivity lastActivity)
        {
            // A null activity reports "0" rather than dropping the time field; setupend relies on
            // this because it does not check for null itself.
            if (lastActivity == null)
            {
                // The value is a string because it is placed directly into the parameter table.
                return "0";
            }

            // 最後のコマンド実行時間から、ViewModelのNavigateTimeを引けば滞在時間になる
            int result = 0;
            // The cast to int truncates toward zero, so 12.9 seconds is reported as "12".
            if (lastActivity.ExecutedCommandList.Count() == 0)
            {
                // コマンド実行がない場合はここを通ることはないが、念の為通った場合は0を返す
                return "0";
            }

            // Safe from an empty list because the count was checked above; the last command's time
            // marks when the user left the view.
            var lastCommandExecuteTime = lastActivity.ExecutedCommandList.LastOrDefault().ExecuteTime;
            // When a closing command was run, the time is measured from the last close command to
            // the last command, so a page closed at 10 s with a last command at 14 s reports "4";
            // otherwise it is measured from navigation, so navigation at 0 s and a last command at
            // 14 s reports "14".
            if (lastActivity.ExecutedCommandList.Exists(v => 
                v.CommandType == Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.ViewClosingCommand))
            {
                // FindLast picks the most recent closing command when several were run on the same
                // view.
                var userClickCloseButtonTime = lastActivity.ExecutedCommandList.FindLast(v =>
                v.CommandType == Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.ViewClosingCommand).ExecuteTime;
                // A closing command run after the last command would give a negative number of
                // seconds here.
                result = (int)(lastCommandExecuteTime - userClickCloseButtonTime).TotalSeconds;
            }
            else
            {
                // Without a closing command the stay is measured from when the view was navigated
                // to.
                result = (int)(lastCommandExecuteTime - lastActivity.NavigateTime).TotalSeconds;
            }

            // The whole seconds are turned into a string, for example 14 becomes "14".
            return result.ToString();
        }

        /// <summary> ssidの周波数の情報を取得 </summary>
        /// <returns>ssidの周波数の情報</returns>
        private static string GetSsidFrequency()
        {
            // ConnectedSsidFrequency is read as a raw object so its type can be tested.
            var valueObj = UsageInfoCollector.ExtractUsageInfoValue("ConnectedSsidFrequency");
            // A stored value that is not a WifiFrequencyBand goes straight to the empty return.
            if (valueObj is WifiFrequencyBand targetValue)
            {
                // Only two bands are mapped; any other band or a missing value gives an empty
                // string.
                if (targetValue == WifiFrequencyBand._24GHz)
                {
                    // The 2.4 GHz band is sent as "24", with no decimal point.
                    return "24";
                }
                else if (targetValue == WifiFrequencyBand._5GHz)
                {
                    // The 5 GHz band is sent as "5".
                    return "5";
                }
            }

            // The frequency field is still added to the cableless table, just as an empty string.
            return string.Empty;
        }

        /// <summary>
        /// NicのIPアドレスの取得方法の情報取得
        /// </summary>
        /// <returns>IPアドレスの取得方法</returns>
        private static string GetNicIpSetting()
        {
            // IsDhcpEnableNic is read as a raw object, so the null check and the type test below
            // both run on the boxed value.
            var value = UsageInfoCollector.ExtractUsageInfoValue("IsDhcpEnableNic");
            // Null is kept apart from false so that a missing setting is sent as empty, not as
            // "other".
            if (value == null)
            {
                // ここを通ることはないが、念の為送信値を定義しておく
                return string.Empty;
            }

            // A non-null value that is not a bool, or false, is reported as "other".
            if (value is bool && (bool)value)
            {
                // Only a real true value gives "dhcp".
                return "dhcp";
            }

            // For example, a stored false gives "other".
            return "other";
        }

        /// <summary> wifiのnicの情報取得 </summary>
        /// <returns>wifiのnicの情報</returns>
        private static string GetWifiNicState()
        {
            // The list must be exactly a List<INic>; any other collection type gives an empty
            // result.
            var nicInfo = UsageInfoCollector.ExtractUsageInfoValue("LatestNicList") as List<INic>;
            // A missing NIC list, or one stored as another collection type, gives an empty state
            // string.
            if (nicInfo != null)
            {
                // The order matters: connected wins over enabled, and a wireless adapter present
                // but neither connected nor enabled is "Disabled". For example, one disabled and
                // one enabled wireless adapter gives "NotConnected".
                if (nicInfo.Exists(n => n.NicType == NicType.NicTypeWireless && n.IsConnected))
                {
                    // Any connected wireless adapter gives "Connected", even when other wireless
                    // adapters are disabled.
                    return "Connected";
                }
                else if (nicInfo.Exists(n => n.NicType == NicType.NicTypeWireless && n.IsEnabled))
                {
                    return "NotConnected";
                }
                else if (!nicInfo.Exists(n => n.NicType == NicType.NicTypeWireless))
                {
                    // Reached only when no wireless adapter is connected or enabled; the list then
                    // holds no wireless adapter at all.
                    return "NoNics";
                }
                else
                {
                    // Wireless adapters exist, but none is connected or enabled.
                    return "Disabled";
                }
            }

            // The cableless table then carries an empty wireless NIC state.
            return string.Empty;
        }

        /// <summary> utilityのログエントリ値を取得 </summary>
        /// <param name="propertyName">プロパティ名</param>
        /// <returns>プロパティの値</returns>
        private static ulong ExtractUsageInfoValueAsNumber(string propertyName)
        {
            // A missing value defaults to "0", and a negative or non-numeric value also yields 0,
            // which the search result logic treats as no printers found.
            if (ulong.TryParse(UsageInfoCollector.ExtractUsageInfoValueStr(propertyName, "0"), out var value))
            {
                // For example, a stored "3" gives 3, and a missing value gives 0 through the "0"
                // default.
                return value;
            }
            else
            {
                // A parse failure is reported as zero so that the search result rules never see an
                // invalid count.
                return 0;
            }
        }

        /// <summary> wiredのnicの情報取得 </summary>
        /// <returns>wiredのnicの情報</returns>
        private static string GetWiredLanNicState()
        {
            // Reads the same LatestNicList as the wireless state, so both states come from one
            // snapshot when nothing changes between the calls.
            var nicInfo = UsageInfoCollector.ExtractUsageInfoValue("LatestNicList") as List<INic>;
            if (nicInfo != null)
            {
                // Same precedence as the wireless state, applied to wired adapters.
                if (nicInfo.Exists(n => n.NicType == NicType.NicTypeWired && n.IsConnected))
                {
                    // A connected wired adapter wins over enabled or disabled ones.
                    return "Connected";
                }
                else if (nicInfo.Exists(n => n.NicType == NicType.NicTypeWired && n.IsEnabled))
                {
                    // At least one wired adapter is enabled, but none is connected.
                    return "NotConnected";
                }
                else if (!nicInfo.Exists(n => n.NicType == NicType.NicTypeWired))
                {
                    // The list holds no wired adapter at all.
                    return "NoNics";
                }
                else
                {
                    // Wired adapters exist, but none is connected or enabled.
                    return "Disabled";
                }
            }

            // An empty string means the NIC list was not recorded in the expected form.
            return string.Empty;
        }

        /// <summary> プリンタに接続したSSIDの暗号化方式 </summary>
        /// <param name="ssidEncrypt">暗号化方式</param>
        /// <returns>暗号化方式の文字列</returns>
        private static string GetConectSSIDEncryptScheme(ApPassAuthentication? ssidEncrypt)
        {
            // A null authentication skips the switch and gives an empty scheme.
            if (ssidEncrypt != null)
            {
                // Unlisted authentication values fall through to the empty string.
                switch (ssidEncrypt)
                {
                    case ApPassAuthentication.None:
                    case ApPassAuthentication.Other:
                    case ApPassAuthentication.Unknown:
                        // None, Other and Unknown are all reported as "NONE".
                        return "NONE";
                    case ApPassAuthentication.WpaEap:
                    case ApPassAuthentication.WpaPsk:
                    case ApPassAuthentication.Wpa2Eap:
                    case ApPassAuthentication.Wpa2Psk:
                    case ApPassAuthentication.WpaWpa2mixPsk:
                    case ApPassAuthentication.WpaWpa2mixEap:
                        // Every WPA and WPA2 variant, PSK, EAP or mixed, is grouped as "WPA_WPA2".
                        return "WPA_WPA2";
                    case ApPassAuthentication.Wpa3Sae:
                    case ApPassAuthentication.Wpa3192Eap:
                    case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    case ApPassAuthentication.Wpa3Eap:
                    case ApPassAuthentication.Wpa2Wpa3mixEap:
                        // Any variant that includes WPA3, mixed WPA2/WPA3 among them, is reported
                        // as "WPA3".
                        return "WPA3";
                }
            }

            // Reached for null and for any authentication value not listed in the switch.
            return string.Empty;
        }

        /// <summary> 指定したプリンタのSSIDに対して選択した暗号化方式 </summary>
        /// <param name="ssidEncrypt">暗号化方式</param>
        /// <returns>暗号化方式の文字列</returns>
        private static string GetSelectSSIDEncryptScheme(ApPassAuth? ssidEncrypt)
        {
            // The selected scheme uses its own enum and vocabulary, so "OPEN" here corresponds to
            // "NONE" in the connected scheme.
            if (ssidEncrypt != null)
            {
                switch (ssidEncrypt)
                {
                    case ApPassAuth.AUTH_NONE:
                        // An open network chosen for the printer is sent as "OPEN".
                        return "OPEN";
                    case ApPassAuth.WPA_PSK_WPA2_PSK:
                        return "WPA_WPA2";
                    case ApPassAuth.WPA2_PSK_WPA3:
                        // Mixed WPA2/WPA3 keeps its own value here instead of being folded into
                        // "WPA3".
                        return "WPA2_WPA3";
                    case ApPassAuth.WPA3:
                        // Only pure WPA3 gives "WPA3".
                        return "WPA3";
                }
            }

            // Reached for null and for any ApPassAuth value without a case.
            return string.Empty;
        }

        /// <summary> プリンタ検索結果の判別のロジック </summary>
        /// <returns>プリンタ検索結果の文字列</returns>
        private static string GetPrinterSearchListResult()
        {
            // Only the last activity's view name decides which pair of count keys is read.
            var targetActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
            // The counts start at zero and stay so for views not listed below.
            ulong ijResult = 0;
            ulong epResult = 0;
            // A null activity gives a null name, which matches no case and returns an empty
            // string.
            switch (targetActivity?.ViewModelName)
            {
                // The full automatic search view stores its counts under the
                // SearchResultsListCount keys.
                case "UsSearchFullPrinterSuccessViewModel":
                    // 全自動接続設定用
                    ijResult = ExtractUsageInfoValueAsNumber("SearchResultsListCountIJ");
                    // The EP count of the full search is read the same way as its IJ count.
                    epResult = ExtractUsageInfoValueAsNumber("SearchResultsListCountEP");
                    break;
                // The wireless and wired success views share one pair of count keys.
                case "UsSearchWirelessPrinterSuccessViewModel":
                case "UsSearchWiredPrinterSuccessViewModel":
                    // 有線・無線用
                    ijResult = ExtractUsageInfoValueAsNumber("NetworkSearchResultsListCountIJ");
                    // Both network success views read the EP count from
                    // NetworkSearchResultsListCountEP.
                    epResult = ExtractUsageInfoValueAsNumber("NetworkSearchResultsListCountEP");
                    break;
                default:
                    // Any other view gives no type, so the search result list event is sent
                    // without one.
                    return string.Empty;
            }

            // Counts of 3 IJ and 0 EP give "IJOnly", 0 and 2 give "EPOnly", 3 and 2 give "IJEP",
            // and 0 and 0 give an empty string, so no type is sent.
            if (ijResult > 0 && epResult == 0)
            {
                // IJ printers were found and no EP printers.
                return "IJOnly";
            }

            if (ijResult == 0 && epResult > 0)
            {
                // EP printers were found and no IJ printers.
                return "EPOnly";
            }

            if (ijResult > 0 && epResult > 0)
            {
                // Both kinds of printer were found.
                return "IJEP";
            }

            // Reached only when both counts are zero.
            return string.Empty;
        }

        /// <summary>
        /// 最後のViewModelに遷移してきたときにコマンド実行等で指定された遷移の理由を返す
        /// </summary>
        /// <param name="targetActivity">最後に遷移したViewModel</param>
        /// <returns>遷移した理由文字列</returns>
        private static string GetActionFromLastActivity(ViewActivity targetActivity)
        {
            // With no activity there is no command to map, so the action is empty.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // An empty command list gives a null command, and each switch below then falls to its
            // empty default.
            var lastExecuteCommand = targetActivity.ExecutedCommandList.LastOrDefault();
            // Each view maps its last executed command to a page action; a view or command not
            // listed gives an empty string, which suppresses the pageview.
            switch (targetActivity.ViewModelName)
            {
                // 自動で画面遷移させるパターンの整理
                case "UsWaitConnectUSBViewModel":
                    // On the USB wait view, automatic navigation and the manual and message box
                    // displays each have their own auto action.
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "AutoNavigateCommand":
                            return PageAction_auto;
                        case "ShowWebManualMessageBoxCommand":
                            return PageAction_autosub1;
                        case "ShowMessageBoxCommand":
                            return PageAction_autosub2;
                        case "OtherConnectIFCommand":
                            return PageAction_nextsub;
                        default:
                            // Any other command on the USB wait view gives no pageview.
                            return string.Empty;
                    }

                // The driver install and queue creating views share this mapping.
                case "UsDriverInstallViewModel":
                case "UsQueueCreatingViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "AutoNavigateCommand":
                            return PageAction_auto;
                        case "ShowCofirmPopupCommand":
                            // A confirmation popup on these views counts as a generic automatic
                            // move.
                            return PageAction_autosub;
                        default:
                            return string.Empty;
                    }

                // On this cableless manual view the confirmation popup is reported as an automatic
                // move, not as next.
                case "UsWebTRLCLSViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ShowCofirmPopupCommand":
                            return PageAction_auto;
                        case "AlternativeMethodCommand":
                            return PageAction_nextsub;
                        case "DefaultBackButtonCommand":
                            return PageAction_back;
                        default:
                            return string.Empty;
                    }

                // Like the cableless manual view, but a message box here also counts as a generic
                // automatic move.
                case "UsWCKeyPushInstructionViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ShowCofirmPopupCommand":
                            return PageAction_auto;
                        case "AlternativeMethodCommand":
                            return PageAction_nextsub;
                        case "DefaultBackButtonCommand":
                            return PageAction_back;
                        case "ShowMessageBoxCommand":
                            // The message box gives autosub here, whereas on the USB wait view it
                            // gives autosub2.
                            return PageAction_autosub;
                        default:
                            return string.Empty;
                    }

                // These views move only through the default Next, Back and Quit buttons.
                case "UsCheckPowerSupplyViewModel":
                case "WebTRLManualViewModel":
                case "WebTRLManualWithBackButtonViewModel":
                case "WebTRLWiredViewModel":
                case "InputIPAddressViewModel":
                case "SmartGSStarterViewModel":
                case "UsSmartGSStarterViewModel":
                case "SmartGSViaUsbStarterViewModel":
                case "InductionLocationServiceBeforeAllSearchViewModel":
                case "InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel":
                case "WirelessNicEnableViewModel":
                    // The checks run in order, but only one can match because a command has one
                    // name.
                    if (lastExecuteCommand?.CommandName == "DefaultNextButtonCommand")
                    {
                        return PageAction_next;
                    }
                    else if (lastExecuteCommand?.CommandName == "DefaultBackButtonCommand")
                    {
                        return PageAction_back;
                    }
                    else if (lastExecuteCommand?.CommandName == "DefaultQuitButtonCommand")
                    {
                        return PageAction_quit;
                    }

                    // Reached when the last command was none of the three default buttons.
                    return string.Empty;

                // Both wireless interface selection views share this mapping.
                case "SelectIFForWirelessViewModel":
                case "SelectIFForWirelessDirectViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InnerGotoNextCommand":
                        case "SelectInfraInnerCommand":
                            return PageAction_next;
                        // 直で次行く時もあるしポップアップ経由のときもあるのでここに含める
                        case "ShowPopupCommand":
                            // A popup counts as next because these views can move on either
                            // directly or through a popup.
                            return PageAction_next;
                        case "DefaultBackButtonCommand":
                            return PageAction_back;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // Both location service views move on with either the on or the off choice.
                case "InductionLocationServiceViewModel":
                case "UsInductionLocationServiceWithoutDesktopViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        // The off and on choices both give next, so the pageview does not tell
                        // them apart.
                        case "InnerNextLocationServiceOffCommand":
                        case "InnerNextLocationServiceOnCommand":
                            return PageAction_next;
                        case "OtherConnectIFCommand":
                            // Choosing another interface counts as the sub move.
                            return PageAction_nextsub;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // These views use NextButtonCommand rather than DefaultNextButtonCommand for next.
                case "UsSearchWirelessPrinterSuccessViewModel":
                case "UsSearchWiredPrinterSuccessViewModel":
                    if (lastExecuteCommand?.CommandName == "NextButtonCommand")
                    {
                        return PageAction_next;
                    }
                    else if (lastExecuteCommand?.CommandName == "OtherPrinterCommand")
                    {
                        // Picking another printer is the sub move here.
                        return PageAction_nextsub;
                    }
                    else if (lastExecuteCommand?.CommandName == "DefaultQuitButtonCommand")
                    {
                        return PageAction_quit;
                    }

                    return string.Empty;
                    
                // The full search success view also treats a confirmation popup as next.
                case "UsSearchFullPrinterSuccessViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InnerGotoNextCommand":
                        case "ShowCofirmPopupCommand":
                            return PageAction_next;
                        case "OtherPrinterCommand":
                            return PageAction_nextsub;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // The two interface selection views share every mapping below.
                case "SelectIFForUniqueProductsViewModel":
                case "SelectIFForCommonProductsViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InnerGotoNextCommand":
                        case "SelectWifiIfInnerCommand":
                        case "SelectWiredIfInnerCommand":
                        case "InnerGotoCheckRouterCommand":
                        // 直で次行く時もあるしポップアップ経由のときもあるのでここに含める
                        case "ShowPopupCommand":
                        case "ShowCofirmPopupCommand":
                            // Every inner move and popup command listed above counts as next.
                            return PageAction_next;
                        case "IPSearchButtonCommand":
                            // Searching by IP address counts as the sub move.
                            return PageAction_nextsub;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // Continuing past the router check, directly or through a popup, counts as next.
                case "WirelessRouterCheckViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ContinueCommand":
                        // 直で次行く時もあるしポップアップ経由のときもあるのでここに含める
                        case "ShowPopupCommand":
                            return PageAction_next;
                        case "OtherConnectIFCommand":
                            return PageAction_nextsub;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // This manual variant offers another interface as its sub move.
                case "WebTRLManualWithSelectIFViewModel":
                    if (lastExecuteCommand?.CommandName == "DefaultNextButtonCommand")
                    {
                        return PageAction_next;
                    }
                    else if (lastExecuteCommand?.CommandName == "OtherConnectIFCommand")
                    {
                        return PageAction_nextsub;
                    }
                    else if (lastExecuteCommand?.CommandName == "DefaultQuitButtonCommand")
                    {
                        return PageAction_quit;
                    }

                    return string.Empty;

                // The yes and no answers have their own actions, so both can be told apart in the
                // data.
                case "WCKeyCheckViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InnerGotoWCYesCommand":
                            return PageAction_next_yes;
                        case "InnerGotoWCNoCommand":
                            return PageAction_next_no;
                        case "InnerSelectIFForUniqueProductsCommand":
                        case "InnerSelectIFForCommonProductsCommand":
                            // Jumping to either interface selection screen is the sub move.
                            return PageAction_nextsub;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // Both search failure views share this mapping.
                case "UsSearchWirelessPrinterFailViewModel":
                case "UsSearchWiredPrinterFailViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "DefaultNextButtonCommand":
                            return PageAction_next;
                        case "InterruptSetupCommand":
                            // Interrupting setup here returns to the top and is reported as
                            // backtop.
                            return PageAction_backtop;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // Both cableless failure views share this mapping.
                case "CLSFailViewModel":
                case "CLSFailAfterReturnPCSsidViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InnerGotoNextCommand":
                        case "InnerShowMessageBoxCommand":
                            // An inner message box on these views counts as next.
                            return PageAction_next;
                        case "OtherConnectIFCommand":
                            return PageAction_nextsub;
                        case "DefaultQuitButtonCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                // A view not listed in this method never produces a pageview.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 最後のViewModelに遷移してきたときに取扱説明書が開かれた回数を返す
        /// </summary>
        /// <param name="targetActivity">最後に遷移したViewModel</param>
        /// <returns>取扱説明書が開かれた回数</returns>
        private static string GetManualOpenCountFromLastActivity(ViewActivity targetActivity)
        {
            // Starts at zero, but views outside the cases below return an empty string, not "0".
            var result = 0;
            // A null activity gives an empty count rather than "0".
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // The null-conditionals below turn a null command list into a count of 0.
            var executedCommandList = targetActivity.ExecutedCommandList;
            // Only manual views get a number; for example, a listed view with no matching command
            // gives "0", while any other view gives "".
            switch (targetActivity.ViewModelName)
            {
                case "WebTRLManualViewModel":
                case "WebTRLManualWithBackButtonViewModel":
                case "WebTRLWiredViewModel":
                case "WebTRLManualWithSelectIFViewModel":
                    // On these manual views every internal command is counted as a manual open.
                    result = executedCommandList?.Where(v => v.CommandType == Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.ViewModelInternalCommand).Count() ?? 0;
                    return result.ToString();

                // CLS形式用
                case "UsWebTRLCLSViewModel":
                    // The cableless manual view counts only OpenWebManualCommand, so its other
                    // internal commands are not counted.
                    result = executedCommandList?.Where(v => v.CommandName == "OpenWebManualCommand").Count() ?? 0;
                    return result.ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 最後のViewModelに遷移してきたときに位置情報画面が開かれた回数を返す
        /// </summary>
        /// <param name="targetActivity">最後に遷移したViewModel</param>
        /// <returns>位置情報画面が開かれた回数</returns>
        private static string GetSettingOpenCountFromLastActivity(ViewActivity targetActivity)
        {
            // Starts at zero; unlisted views still return an empty string.
            var result = 0;
            // A null activity gives an empty count.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // 最後に遷移したViewのコマンド実行履歴の一覧
            var executedCommandList = targetActivity.ExecutedCommandList;
            // 該当コマンド名の実行回数を計測し返却する
            switch (targetActivity.ViewModelName)
            {
                // Both groups of location service views count the same command, so opening the
                // setting three times gives "3".
                case "InductionLocationServiceBeforeAllSearchViewModel":
                case "InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel":
                    result = executedCommandList?.Where(v => v.CommandName == "LocationServiceSettingCommand").Count() ?? 0;
                    return result.ToString();

                // The second group counts the same command as the first.
                case "InductionLocationServiceViewModel":
                case "UsInductionLocationServiceWithoutDesktopViewModel":
                    result = executedCommandList?.Where(v => v.CommandName == "LocationServiceSettingCommand").Count() ?? 0;
                    return result.ToString();
                default:
                    // Views without a location setting button give an empty count.
                    return string.Empty;
            }
        }

        /// <summary>
        /// 最後のViewModelに遷移してきた時のpopupから遷移した理由を返す
        /// </summary>
        /// <param name="targetActivity">最後に遷移したViewModel</param>
        /// <returns>遷移した理由文字列</returns>
        private static string GetPopupActionFromLastActivity(ViewActivity targetActivity)
        {
            // No activity means no popup action.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // The popup action is read from the same last command that the pageview mapping uses.
            var lastExecuteCommand = targetActivity.ExecutedCommandList.LastOrDefault();
            // Only the two password connection views set this, from the recorded next button flag;
            // a missing flag gives null and an empty action.
            bool? checkResult = false;
            // The switch covers the views that can open a popup; any other view gives an empty
            // action.
            switch (targetActivity.ViewModelName)
            {
                // Connecting from the popup counts as next, and choosing another interface inside
                // it counts as the sub move.
                case "UsSearchFullPrinterViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ConnectCommand":
                            return PageAction_next;
                        case "OtherConnectIFInPopupCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // The success view's popup uses the same two commands as the full search view's
                // popup.
                case "UsSearchFullPrinterSuccessViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ConnectCommand":
                            return PageAction_next;
                        case "OtherConnectIFInPopupCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // Any of the three connect choices from the downloaded printer info counts as
                // next.
                case "UsPrinterInfoDLViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ConnectByWirelessCommand":
                        case "ConnectByUSBCommand":
                        case "ConnectByWiredCommand":
                            return PageAction_next;
                        case "OtherConnectIFCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // Only the unique products selection view is listed here; the common products view
                // gives no popup action.
                case "SelectIFForUniqueProductsViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ConnectCommand":
                            return PageAction_next;
                        case "OtherConnectIFInPopupCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // Both views accept either connect command as next and either other-target command
                // as the sub move.
                case "UsWCKeyPushInstructionViewModel":
                case "UsWebTRLCLSViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "SetTargetAndConnectCommand":
                        case "ConnectCommand":
                            return PageAction_next;
                        case "ConnectOtherPrinterCommand":
                        case "OtherConnectIFInPopupCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // On the search failure views, a message box opened from the popup counts as next.
                case "UsSearchWirelessPrinterFailViewModel":
                case "UsSearchWiredPrinterFailViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ShowMessageBoxCommand":
                            return PageAction_next;
                        case "OtherConnectIFCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // Continuing counts as next; returning to the original SSID is the sub move.
                case "CLSSearchPrinterAfterChangePCSsidViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ContinueCommand":
                            return PageAction_next;
                        case "ReturnToOriginalSsidCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // The cableless induction popup follows the usual connect and other-interface
                // pattern.
                case "CheckCLSInductionViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "ConnectCommand":
                            return PageAction_next;
                        case "OtherConnectIFInPopupCommand":
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                case "CLSConnectionViewModel":
                    // The flag is read fresh from the usage values, not from the command history.
                    checkResult = (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsPushNextInputPassword");
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InputPasswordNextButtonCommand":
                        // SSID形式選択に戻る遷移もここに含める
                        case "BackToSSIDSelectionButtonCommand":
                            // A null flag matches neither branch and gives an empty action.
                            if (checkResult == true)
                            {
                                // A true flag means the next button was pushed, so either listed
                                // command gives next.
                                return PageAction_next;
                            }
                            else if (checkResult == false)
                            {
                                // A false flag with the same commands is reported as going back.
                                return PageAction_back;
                            }

                            return string.Empty;
                        default:
                            return string.Empty;
                    }

                // This view adds two commands where a false flag gives the sub move instead of
                // back; for example, a false flag with InputPasswordOtherSelectionButtonCommand
                // gives nextsub, but with BackToSSIDSelectionButtonCommand gives back.
                case "UsCLSConnectionViewModel":
                    // The flag is read the same way as on the non-USB connection view.
                    checkResult = (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsPushNextInputPassword");
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InputPasswordWithoutSelectSsidNextButtonCommand":
                        case "InputPasswordOtherSelectionButtonCommand":
                            if (checkResult == true)
                            {
                                return PageAction_next;
                            }
                            else if (checkResult == false)
                            {
                                return PageAction_nextsub;
                            }

                            // Falls to the empty return after the switch when the flag is null.
                            break;
                        case "InputPasswordNextButtonCommand":
                        // SSID形式選択に戻る遷移もここに含める
                        case "BackToSSIDSelectionButtonCommand":
                            if (checkResult == true)
                            {
                                return PageAction_next;
                            }
                            else if (checkResult == false)
                            {
                                return PageAction_back;
                            }

                            break;
                        default:
                            break;
                    }

                    // Every path on this view that does not return a page action ends here.
                    return string.Empty;

                // These three views share one mapping of setup choices.
                case "GetDeviceStatusForInitialSetupViewModel":
                case "SmartGSViaUsbDownloadViewModel":
                case "SmartGSViaUsbCompleteViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "WifiInfraSetupCommand":
                        case "ConnectByUSBCommand":
                            return PageAction_next;
                        case "UsbSetupCommand":
                        case "OtherConnectIFCommand":
                            // A USB setup choice is the sub move here, while ConnectByUSBCommand
                            // counts as next.
                            return PageAction_nextsub;
                        default:
                            return string.Empty;
                    }

                // Retrying the EP master setup counts as next, and interrupting it as quit.
                case "EPMasterSetupExecuteViewModel":
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "RetryCommand":
                            return PageAction_next;
                        case "InterruptSetupCommand":
                            return PageAction_quit;
                        default:
                            return string.Empty;
                    }

                default:
                    // Views that open no tracked popup give an empty action, and the popupview is
                    // dropped.
                    return string.Empty;
            }
        }

        /// <summary>
        /// 最後のViewModelに遷移してきたときにPCから接続するSSIDを変更する画面でマニュアルが開かれていたときに取扱説明書を開いた回数を返す
        /// </summary>
        /// <param name="targetActivity">最後に遷移したViewModel</param>
        /// <returns>取扱説明書が開かれた回数</returns>
        private static string GetPopupManualOpenCountFromLastActivity(ViewActivity targetActivity)
        {
            // Starts at zero; unlisted views return an empty string instead.
            var result = 0;
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // A null command list counts as 0 through the null-conditional below.
            var executedCommandList = targetActivity.ExecutedCommandList;
            switch (targetActivity.ViewModelName)
            {
                // On this view every internal command is counted as a manual open.
                case "CLSSearchPrinterAfterChangePCSsidViewModel":
                    result = executedCommandList?.Where(v =>
                    v.CommandType == Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.ViewModelInternalCommand).Count() ?? 0;
                    return result.ToString();

                case "CLSConnectionViewModel":
                    // The count is kept as a usage value rather than counted from commands; a
                    // missing value reports "0", and a boxed value of another type would throw.
                    var manuOpenCount = (int?)UsageInfoCollector.ExtractUsageInfoValue("ManualOpenCount");
                    // For example, a stored 2 gives "2", and no stored value gives "0".
                    result = manuOpenCount ?? 0;
                    return result.ToString();

                default:
                    // Other views give an empty manual count in the popupview.
                    return string.Empty;
            }
        }

        /// <summary>
        /// 最後のViewModelに遷移してきたときに表示するMessageBoxで指定された遷移の理由を返す
        /// </summary>
        /// <param name="targetActivity">最後に遷移したViewModel</param>
        /// <returns>遷移した理由文字列</returns>
        private static string GetDialogActionFromLastActivity(ViewActivity targetActivity)
        {
            // Without an activity there is no dialog action.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // The last command is the button pressed in the message box.
            var lastExecuteCommand = targetActivity.ExecutedCommandList.LastOrDefault();
            switch (targetActivity.ViewModelName)
            {
                case "UsWaitConnectUSBViewModel":
                case "UsSearchFullPrinterViewModel":
                case "UsSearchWirelessPrinterFailViewModel":
                case "UsSearchWiredPrinterFailViewModel":
                case "UsWCKeyPushInstructionViewModel":
                case "CLSFailViewModel":
                case "CLSFailAfterReturnPCSsidViewModel":
                    // All listed views map only the OK and Cancel commands of the inner message
                    // box.
                    switch (lastExecuteCommand?.CommandName)
                    {
                        case "InnerMessageBoxOkCommand":
                            return PageAction_ok;
                        case "InnerMessageBoxCancelCommand":
                            return PageAction_cancel;
                        default:
                            return string.Empty;
                    }
               
                default:
                    // A message box on any other view gives no dialogview.
                    return string.Empty;
            }
        }

        /// <summary>
        /// イベント名のみの固定文字列をUSetupViewModelConstansから引き出す
        /// </summary>
        /// <returns>イベント名の文字列のリスト</returns>
        private static List<object> GetEventNameList()
        {
            // Holds the boxed property values, which is why the list element type is object.
            var eventNameList = new List<object>();

            // USetupViewModelConstansクラス内にあるプロパティの一覧の中で string型の一致するものをピックアップする
            var validPropertyList = typeof(USetupViewModelConstants).GetProperties().ToList().FindAll(p => p.PropertyType == typeof(string));
            // Each matched property's value is read and added in the order GetProperties returned
            // them.
            foreach (var pa in validPropertyList)
            {
                // ピックアップしたプロパティの値をリストに詰める
                eventNameList.Add(pa.GetValue(pa));
            }

            // リストを返す
            return eventNameList;
        }
    }
}
