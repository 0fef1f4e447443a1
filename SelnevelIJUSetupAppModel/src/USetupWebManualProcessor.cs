/*
 * Builds a web-manual address for a manual type by plain string concatenation. It first looks the
 * type up in UsFNCParamDictionary; on a hit it builds a query on BaseURL_RD2 with FNC, OSV=W, LNG,
 * and optionally CTV and CTN. Otherwise it tries UsOipFNCParamDictionary and builds a query on
 * BaseURL_OIP with SYS, FNC, DEV, LNG and LOC. If neither table has the type, it returns an empty
 * string. The language parameter comes from the shared language-ID-to-ISO table and falls back to
 * a default. Values are appended as they are, with no URL encoding.
 */
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel
{
    using System.Collections.Generic;
    using System.Linq;
    using Selnevel.IJ.Common.AppModel.Properties;
    using Selnevel.IJ.USetup.AppModel.Properties;

    /// <summary>
    /// Holds no state; each call reads the current settings and tables afresh.
    /// </summary>
    public static class USetupWebManualProcessor
    {
        /// <summary>
        /// Webマニュアル用のURLを作成する
        /// </summary>
        public static string CreateWebManualUrl(USetupWebManualType manualType)
        {
            // Shared by both lookups; GetParam resets it to empty before each one.
            string fnc;

            // This table takes precedence, so a type present in both tables always gets this form.
            if (GetParam(manualType, USetupAppModelDictionaries.UsFNCParamDictionary, out fnc))
            {
                string url = USetupAppModelConstants.BaseURL_RD2;

                // FNC is appended directly after the base constant with no separator of its own.
                // Example: with fnc "X", a type not in the CTV list and no CTN entry, the result
                // is BaseURL_RD2 + "FNC=X" + sep + "OSV=W" + sep + "LNG=" + the ISO ID.
                url += "FNC=" + fnc;
                url += USetupAppModelConstants.ParamSep + "OSV=W";
                // CTV is added only for types listed in UsSetCTVParamLists, and it comes before
                // LNG.
                if (USetupAppModelDictionaries.UsSetCTVParamLists.Contains(manualType))
                {
                    url += USetupAppModelConstants.ParamSep + "CTV=" + USetupAppModelConstants.ContentsVer;
                }
                url += USetupAppModelConstants.ParamSep + "LNG=" + GetISOLangID();

                // CTN is optional and always comes last when present.
                if (USetupAppModelDictionaries.UsCTNParamDictionary.TryGetValue(manualType, out string ctn))
                {
                    url += USetupAppModelConstants.ParamSep + "CTN=" + ctn;
                }

                return url;
            }

            if (GetParam(manualType, USetupAppModelDictionaries.UsOipFNCParamDictionary, out fnc))
            {
                string url = USetupAppModelConstants.BaseURL_OIP;

                // In this form SYS comes first, ahead of FNC.
                url += "SYS=" + USetupAppModelConstants.OipManualSysParamValue;
                url += USetupAppModelConstants.ParamSep + "FNC=" + fnc;
                url += USetupAppModelConstants.ParamSep + "DEV=" + USetupAppModelConstants.DeviceDefault;
                url += USetupAppModelConstants.ParamSep + "LNG=" + GetISOLangID();

                // A null or empty user locale falls back to UserLocaleDefault, so LOC is always
                // present.
                if (string.IsNullOrEmpty(USetupAppModelSettings.UserLocale))
                {
                    url += USetupAppModelConstants.ParamSep + "LOC=" + USetupAppModelConstants.UserLocaleDefault;
                }
                else
                {
                    url += USetupAppModelConstants.ParamSep + "LOC=" + USetupAppModelSettings.UserLocale;
                }

                return url;
            }

            // A type in neither table yields an empty string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// Webマニュアル用URLのパラメータを取得する
        /// </summary>
        /// <param name="manualType">マニュアル種別</param>
        /// <param name="table">パラメータの辞書</param>
        /// <param name="fnc">パラメータ</param>
        /// <returns>取得結果<br></br>
        /// true : 正常<br></br>
        /// false : 異常</returns>
        private static bool GetParam(USetupWebManualType manualType, IReadOnlyDictionary<USetupWebManualType, string> table,
            out string fnc)
        {
            // The out value is set first, so every false result leaves it empty.
            fnc = string.Empty;

            // A null table is treated as a miss rather than throwing.
            if (table == null)
            {
                return false;
            }

            if (table.TryGetValue(manualType, out string text))
            {
                fnc = text;
                return true;
            }

            return false;
        }

        /// <summary>
        /// ISO言語 ID取得処理
        /// </summary>
        /// <returns>ISO言語 ID</returns>
        private static string GetISOLangID()
        {
            // Keyed by ExeLangID from the common settings, which is read on each call.
            if (CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out string isoLangID))
            {
                return isoLangID;
            }

            // A language ID with no ISO mapping falls back to LangDefault.
            return USetupAppModelConstants.LangDefault;
        }
    }
}
