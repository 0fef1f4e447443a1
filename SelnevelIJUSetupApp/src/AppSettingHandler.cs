/*
 * Reads the two device-list JSON files and maps launch parameters onto the persisted
 * `Settings.Default` store. It also pushes the shared constants, settings, dictionaries and
 * resource strings into the static holders of the other layers.
 * `AppDictionaries.ExeParamSettingDictionary` links each `ExeParamName` to a settings property
 * name, and `SetConfigurations`, `GetConfiguration`, `SetConfiguration` and
 * `ConvertConfigurationsToExeParamList` all go through it. `SetConfigurations` writes each value
 * through `SetConfiguration` and saves once at the end, unless a `Default` parameter makes it
 * reset everything instead. `IsDevelopmentVersion` is computed once, during the type's static
 * initialization, by checking for a marker file next to the running executable.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile;
using System.Diagnostics;
using System.IO;
using Selnevel.IJ.Common.Utility;
using System;

namespace Selnevel.IJ.USetup.App
{
    /// <summary>
    /// アプリケーション設定のハンドラを表します。
    /// </summary>
    internal class AppSettingHandler
    {
        #region "プロパティ"

        /// <summary>
        /// デバッグ用の一時ファイルが存在するかどうかを決定する値を取得します。
        /// true :　存在します。
        /// false:　存在しません。
        /// </summary>
        public static bool IsDevelopmentVersion { get; } = IsTmpFileForDebugExist();

        #endregion

        #region "パブリックメソッド"

        /// <summary>
        /// 対象外機種リスト(Json)からモデルリストを取得します
        /// </summary>
        internal static List<string> GetIJUnsupportDeviceListFromJson()
        {
            // 対象外機種リストAppパス
            string filePathIJUnsuppotList = Path.Combine(AppConstants.DeviceListFolder, AppConstants.IJUnsupportListName);

            // 対象外機種リスト情報の読み込み
            IJUnsupportedModelData ijUnsupportedModelData;
            // The file is located in `DeviceListFolder` and handed over together with
            // `ApplicationFolder`. `USetupApp` deletes files with these same names from
            // `ApplicationFolder` when it exits.
            if (GeneralPurposeOperator.ReadJsonWithCopy(
                filePathIJUnsuppotList,
                AppConstants.ApplicationFolder,
                out ijUnsupportedModelData))
            {
                // The deserialized list instance is returned directly, not a copy made here.
                return ijUnsupportedModelData.ClsUnsupportedModels;
            }

            // A failed read gives a new empty list rather than null, so callers can iterate
            // without a check, but a missing or unreadable file looks the same as an empty one.
            return new List<string>();
        }

        /// <summary>
        /// 対象機種リスト(Json)からモデルリストを取得します
        /// </summary>
        internal static List<string> GetEPSupportDeviceListFromJson()
        {
            // 対象機種リストAppパス
            string filePathEPSuppotList = Path.Combine(AppConstants.DeviceListFolder, AppConstants.EPSupportListName);

            // 対象機種リスト情報の読み込み
            EPSupportedModelsData epSupportedModelsData;
            // Same read-through-application-folder pattern as the unsupported list, using the
            // supported-list file name.
            if (GeneralPurposeOperator.ReadJsonWithCopy(
                filePathEPSuppotList,
                AppConstants.ApplicationFolder,
                out epSupportedModelsData))
            {
                // The deserialized list instance is returned directly.
                return epSupportedModelsData.ClsEPsupportedModels;
            }

            // A failed read yields an empty list, never null.
            return new List<string>();
        }
        #endregion

        #region "アプリケーションコンフィグ"

        /// <summary>
        /// 起動コマンド引数から、既定またはカスタムの起動コマンド引数に変更します。
        /// </summary>
        /// <param name="exeParams">起動コマンド引数の配列。</param>
        internal static void SetConfigurations(IEnumerable<USetupExeParam> exeParams)
        {
            // Only the sequence itself must be non-null; null elements inside it are tolerated by
            // the `?.` lookups below.
            if (exeParams == null)
            {
                throw new System.ArgumentNullException(nameof(exeParams));
            }

            // Copying into a `List` enumerates the input once and allows the `Exists` and `Find`
            // searches.
            var exeParamList = new List<USetupExeParam>(exeParams);

            // 既定の起動コマンド引数
            if (exeParamList.Exists(x => x?.ParamName == ExeParamName.Default))
            {
                // If any entry is `Default`, every setting goes back to its default and the method
                // returns. Other parameters passed in the same call are therefore ignored.
                Settings.Default.Reset();
                return;
            }

            // カスタムの起動コマンド引数
            foreach (var exeParamName in AppDictionaries.ExeParamSettingDictionary.Keys)
            {
                // For each known parameter the first matching entry wins; later duplicates are
                // ignored. A parameter that was not passed yields null, which `SetConfiguration`
                // treats as "leave the current value". For example, only passing a timeout leaves
                // all other settings unchanged.
                var targetExeParam = exeParamList?.Find(x => x?.ParamName == exeParamName);
                SetConfiguration(exeParamName, targetExeParam?.ParamValue);
            }
            // All changes are persisted with a single `Save` after the loop. A value that failed
            // to parse keeps its previously saved value.
            Settings.Default.Save();
        }

        /// <summary>
        /// アプリケーション設定を起動コマンド引数に変換します。
        /// </summary>
        /// <returns>起動コマンド引数</returns>
        internal static string ConvertConfigurationsToString()
        {
            var exeParamList = ConvertConfigurationsToExeParamList();
            // Each entry is rendered by its own `ToString` and joined with ", "; no settings gives
            // an empty string.
            return string.Join(", ", exeParamList);
        }

        /// <summary>
        /// アプリケーション設定の値を取得します。
        /// </summary>
        internal static object GetConfiguration(ExeParamName exeParamName)
        {
            // The enum is translated to a settings property name first. The value comes back boxed
            // as `object`, typed by the settings definition.
            if (AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out string propertyName))
            {
                return Settings.Default[propertyName];
            }

            // An unmapped name throws, with the enum name as the message, unlike
            // `SetConfiguration`, which silently ignores it.
            throw new System.ArgumentException(exeParamName.ToString());
        }
        #endregion

        #region "定数・設定・リソース"
        /// <summary>
        /// 定数設定
        /// </summary>
        internal static void SetConstants(AppConstants appConstants)
        {
            // The same `AppConstants` instance is assigned to every layer's static holder, so all
            // layers share one object; a holder reads it only after this call.
            Common.View.Properties.CommonViewConstants.Constants = appConstants;
            Common.Utility.Properties.UtilityConstants.Constants = appConstants;

            MSetup.WPF.View.Properties.ViewConstants.Constants = appConstants;
            MSetup.WPF.ViewModel.Properties.ViewModelConstants.Constants = appConstants;
            MSetup.WPF.AppModel.Properties.AppModelConstants.Constants = appConstants;

            USetup.View.Properties.USetupViewConstants.Constants = appConstants;
            USetup.ViewModel.Properties.USetupViewModelConstants.Constants = appConstants;
            USetup.AppModel.Properties.USetupAppModelConstants.Constants = appConstants;
        }

        /// <summary>
        /// アプリケーション設定
        /// </summary>
        internal static void SetSettings(AppSettings appSettings)
        {
            // One `AppSettings` instance is shared across the Common, MSetup and USetup layers,
            // including the Common ViewModel and AppModel holders that `SetConstants` does not
            // touch.
            Common.View.Properties.CommonViewSettings.Settings = appSettings;
            Common.ViewModel.Properties.CommonViewModelSettings.Settings = appSettings;
            Common.AppModel.Properties.CommonAppModelSettings.Settings = appSettings;
            Common.Utility.Properties.UtilitySettings.Settings = appSettings;

            MSetup.WPF.View.Properties.ViewSettings.Settings = appSettings;
            MSetup.WPF.ViewModel.Properties.ViewModelSettings.Settings = appSettings;
            MSetup.WPF.AppModel.Properties.AppModelSettings.Settings = appSettings;

            USetup.View.Properties.USetupViewSettings.Settings = appSettings;
            USetup.ViewModel.Properties.USetupViewModelSettings.Settings = appSettings;
            USetup.AppModel.Properties.USetupAppModelSettings.Settings = appSettings;

            // The resource strings are refreshed every time settings are applied, so the two stay
            // in step.
            SetAppModelResources();
        }

        /// <summary>
        /// 項目値ディクショナリ
        /// </summary>
        internal static void SetDictionaries(AppDictionaries appDictionaries)
        {
            // Only the MSetup and USetup layers receive dictionaries; the Common holders are not
            // set here.
            MSetup.WPF.View.Properties.ViewDictionaries.Dictionaries = appDictionaries;
            MSetup.WPF.ViewModel.Properties.ViewModelDictionaries.Dictionaries = appDictionaries;
            MSetup.WPF.AppModel.Properties.AppModelDictionaries.Dictionaries = appDictionaries;

            USetup.View.Properties.USetupViewDictionaries.Dictionaries = appDictionaries;
            USetup.ViewModel.Properties.USetupViewModelDictionaries.Dictionaries = appDictionaries;
            USetup.AppModel.Properties.USetupAppModelDictionaries.Dictionaries = appDictionaries;
        }
        #endregion

        #region "内部メソッド"

        /// <summary>
        /// 言語ごとにリソースファイルに登録されているファイル名が異なっており、定数クラスへバインド出来なかっため、本関数にて再設定する。
        /// </summary>
        internal static void SetAppModelResources()
        {
            // Each value is read from the USetup view resources at the moment of this call and
            // copied into the MSetup AppModel holder. Strings looked up again later, for example
            // under another culture, do not propagate until this method runs again.
            MSetup.WPF.AppModel.Properties.AppModelResources.ProxyTitle = USetup.View.Properties.Resources.MSID_MSG_116;
            MSetup.WPF.AppModel.Properties.AppModelResources.ProxyDescription = USetup.View.Properties.Resources.MSID_MSG_117;
            MSetup.WPF.AppModel.Properties.AppModelResources.DesktopShortString = USetup.View.Properties.Resources.MSID_FILENAME_001;
            MSetup.WPF.AppModel.Properties.AppModelResources.StartMenuAppDLString = USetup.View.Properties.Resources.MSID_FILENAME_002;
            MSetup.WPF.AppModel.Properties.AppModelResources.StartMenuManualFolderString = USetup.View.Properties.Resources.MSID_FILENAME_003;
            MSetup.WPF.AppModel.Properties.AppModelResources.StartMenuWebManualString = USetup.View.Properties.Resources.MSID_FILENAME_004;
            MSetup.WPF.AppModel.Properties.AppModelResources.StartMenuLearnMorePrinterString = USetup.View.Properties.Resources.MSID_FILENAME_005;
        }

        /// <summary>
        /// アプリケーション設定を起動コマンド引数リストに変換します。
        /// </summary>
        /// <returns>起動コマンド引数リスト</returns>
        internal static List<USetupExeParam> ConvertConfigurationsToExeParamList()
        {
            var exeParamList = new List<USetupExeParam>();
            // Every defined settings property is turned into one parameter, in the order the
            // settings collection enumerates them.
            foreach (System.Configuration.SettingsProperty settingsProperty in Settings.Default.Properties)
            {
                var propertyName = settingsProperty.Name;
                // This is a reverse lookup by property name. `First` throws if a settings property
                // has no entry in the dictionary, and if two names map to the same property the
                // first in dictionary order is used.
                var exeParamName = AppDictionaries.ExeParamSettingDictionary.First(x => x.Value == propertyName).Key;
                var exeParamValue = Settings.Default[propertyName];
                // The value is converted to text with `ToString`, so, for example, a bool setting
                // becomes "True" or "False".
                exeParamList.Add(USetupExeParam.CreateInstance(exeParamName, exeParamValue.ToString()));
            }
            return exeParamList;
        }

        /// <summary>
        /// アプリケーション設定を起動コマンド引数に変更します。
        /// </summary>
        private static void SetConfiguration(ExeParamName exeParamName, string paramValue)
        {
            // `IsNullOrWhiteSpace` also covers null. Blank values such as "" or "  " leave the
            // current setting unchanged.
            if (paramValue == null
                || string.IsNullOrWhiteSpace(paramValue))
            {
                return;
            }

            // Parameter names without a settings property are ignored rather than rejected.
            if (!AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out var propertyName))
            {
                return;
            }

            // The target type is taken from the runtime type of the current value, so the
            // conversion follows the settings definition rather than the parameter.
            var type = Settings.Default[propertyName].GetType();
            // An int setting given "30" stores 30. Given "abc", `TryParse` fails, and since the
            // type is neither bool nor string the setting stays unchanged.
            if (type == typeof(int)
                && int.TryParse(paramValue, out int intValue))
            {
                Settings.Default[propertyName] = intValue;
                return;
            }
            // `bool.TryParse` accepts only "true" or "false" in any letter case, optionally padded
            // with whitespace; "1" or "yes" leave the setting unchanged.
            if (type == typeof(bool)
                && bool.TryParse(paramValue, out bool boolValue))
            {
                Settings.Default[propertyName] = boolValue;
                return;
            }
            // String settings take the value as given, without trimming. Settings of any other
            // type are never changed by this method.
            if (type == typeof(string))
            {
                Settings.Default[propertyName] = paramValue;
                return;
            }
        }

        /// <summary>
        /// デバック用の一時ファイルが存在するかどうかを判定します
        /// </summary>
        /// <returns>true : 存在する false : 存在しない</returns>
        private static bool IsTmpFileForDebugExist()
        {
            // 呼び出しもとのEXEパスを取得
            string filePath = Process.GetCurrentProcess().MainModule.FileName;
            // EXEフォルダの中身を取得　一時ファイルがあれば開発バージョンとする
            return File.Exists(Path.Combine(Path.GetDirectoryName(filePath), AppConstants.DebugTmpFile));
        }
        #endregion
    }
}
