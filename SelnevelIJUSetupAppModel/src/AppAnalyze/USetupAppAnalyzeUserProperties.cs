/*
 * Builds the GA4 user-property dictionary for USetup. It derives sh_exe_result, setup_execute_type
 * and printer_type from values read through UsageInfoCollector and USetupAppModelSettings. It then
 * merges in entries from the shared AppAnalyzeUserProperties function. The public string
 * properties serve as the key names, and reflection gathers them into UserPropertiesNameList,
 * which decides which shared entries may pass into the result.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.MSetup.WPF.AppModel.AppAnalyze;
using Selnevel.IJ.USetup.AppModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selnevel.IJ.USetup.AppModel.AppAnalyze
{
    /// <summary>
    /// USetupのGA4ユーザプロパティに関するClass。
    /// </summary>
    public class USetupAppAnalyzeUserProperties
    {
        /// <summary>
        /// GA4ユーザプロパティに関するDictionaryを取得する処理
        /// </summary>
        public static Func<IReadOnlyDictionary<string, string>> GaUserPropDictionaryFunc { get; } = () =>
        {
            var userPropDictionary = new Dictionary<string, string>();

            // The key is set only when the stored value is a bool: true yields admin_execute,
            // false yields not_execute, and a missing or non-bool value leaves sh_exe_result out.
            object ExecutedResult = UsageInfoCollector.ExtractUsageInfoValue("NSPHExecutedResult");
            if (ExecutedResult is bool && (bool)ExecutedResult)
            {
                userPropDictionary.Add(UserProp_sh_exe_result, "admin_execute");
            }
            else
            {
                ExecutedResult = UsageInfoCollector.ExtractUsageInfoValue("NSPHExecutedResult");
                if (ExecutedResult is bool && !(bool)ExecutedResult)
                {
                    userPropDictionary.Add(UserProp_sh_exe_result, "not_execute");
                }
            }

            if (USetupAppModelSettings.LaunchFromType != LaunchFromType.NONE)
            {
                string LaunchFrom = USetupAppModelSettings.LaunchFromType.ToString();
                // The value is the enum name, and CLSDetect is further suffixed with the CLS
                // printer type, e.g. CLSDetect with an EP printer gives CLSDetectEP; a NONE launch
                // source omits the key entirely.
                if (USetupAppModelSettings.LaunchFromType == LaunchFromType.CLSDetect)
                {
                    if (USetup.ViewModel.Properties.USetupViewModelSettings.CLSPrinterType == USetup.ViewModel.Properties.PrinterType.EP)
                    {
                        LaunchFrom += "EP";
                    }
                    else if (USetup.ViewModel.Properties.USetupViewModelSettings.CLSPrinterType == USetup.ViewModel.Properties.PrinterType.IJ)
                    {
                        LaunchFrom += "IJ";
                    }
                    else
                    {
                        LaunchFrom += string.Empty;
                    }
                }
                if (!string.IsNullOrEmpty(LaunchFrom))
                {
                    userPropDictionary.Add(UserProp_setup_execute_type, LaunchFrom);
                }
            }

            // printer_type is only set for the Epson or Selnevel values. Any other stored value
            // omits the key.
            object TargetPrinterType = UsageInfoCollector.ExtractUsageInfoValue("TargetPrinterType");
            if (TargetPrinterType is USetup.ViewModel.Properties.PrinterType && (USetup.ViewModel.Properties.PrinterType)TargetPrinterType == USetup.ViewModel.Properties.PrinterType.EP)
            {
                userPropDictionary.Add(UserProp_printer_type, "EP");
            }
            else
            {
                TargetPrinterType = UsageInfoCollector.ExtractUsageInfoValue("TargetPrinterType");
                if (TargetPrinterType is USetup.ViewModel.Properties.PrinterType && (USetup.ViewModel.Properties.PrinterType)TargetPrinterType == USetup.ViewModel.Properties.PrinterType.IJ)
                {
                    userPropDictionary.Add(UserProp_printer_type, "IJ");
                }
            }

            if (userPropDictionary == null) return null;
            var userPropDictionaryWithoutAppModel = userPropDictionary;
            // Only shared entries whose key is one of this class's property names are kept, so
            // unrelated keys from the shared function never reach the result.
            var overlappedUserPropDictionaryWithoutAppModel = AppAnalyzeUserProperties.GaUserPropDictionaryFunc()?.Where(pair => UserPropertiesNameList.Contains(pair.Key));
            // Local pairs come first in the concatenation and each group keeps its first pair, so
            // a locally derived value overrides the shared one: local printer_type=IJ with shared
            // printer_type=EP and pc_account_type=admin yields printer_type=IJ and
            // pc_account_type=admin.
            var resultDictionary = userPropDictionaryWithoutAppModel.Concat(overlappedUserPropDictionaryWithoutAppModel).GroupBy(pair => pair.Key, (_, pairs) => pairs?.FirstOrDefault());
            return resultDictionary?.ToDictionary(pair => pair?.Key, pair => pair?.Value);
        };

        /// <summary>
        /// Runs from the static initializer of UserPropertiesNameList, which is declared after
        /// every UserProp_ property, so their initializers have already run and their values are
        /// set when read here.
        /// </summary>
        private static List<object> GetUserPropertiesNameList()
        {
            // Every public string property of this class is a UserProp_ key name;
            // UserPropertiesNameList is typed IReadOnlyList<object> and so is not picked up.
            var properties = typeof(USetupAppAnalyzeUserProperties).GetProperties().ToList().FindAll(p => p.PropertyType == typeof(string));
            var userPropertiesNameList = new List<object>();
            foreach (PropertyInfo n in properties)
            {
                // The properties are static, so the target argument passed to GetValue is ignored.
                userPropertiesNameList.Add(n.GetValue(n));
            }
            return userPropertiesNameList;
        }

        /// <summary>
        /// ユーザプロパティ登録用プロパティ収録機種　"pc_account_type"
        /// </summary>
        public static string UserProp_pc_account_type { get; } = "pc_account_type";

        /// <summary>
        /// ユーザプロパティ登録用プロパティ収録機種　"target_printer"
        /// </summary>
        public static string UserProp_target_printer { get; } = "target_printer";

        /// <summary>
        /// ユーザプロパティ登録用プロパティ収録機種　"sh_exe_result"
        /// </summary>
        public static string UserProp_sh_exe_result { get; } = "sh_exe_result";

        /// <summary>
        /// ユーザプロパティ登録用プロパティ収録機種　"setup_execute_type"
        /// </summary>
        public static string UserProp_setup_execute_type { get; } = "setup_execute_type";

        /// <summary>
        /// ユーザプロパティ登録用プロパティ収録機種　"printer_type"
        /// </summary>
        public static string UserProp_printer_type { get; } = "printer_type";

        /// <summary>
        /// ユーザプロパティ登録用プロパティ収録機種のリスト
        /// </summary>
        public static IReadOnlyList<object> UserPropertiesNameList { get; } = GetUserPropertiesNameList();
    }
}
