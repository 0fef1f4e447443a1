/*
 * AppSettings is one settings object that the view, view-model, app-model and utility layers all
 * read through their own settings interfaces. Its properties start with the defaults given by
 * their initializers. A constructor that gets a non-empty integration folder name then calls
 * SetIntegrationParam, which reads a JSON integration file, deletes it when a package ID exists,
 * and replaces a default only where the matching incoming value is present, parses or maps through
 * an AppDictionaries table. Some values are static (AppVersion, AppPackageFamilyName, GAUserId,
 * ExeLangIDForALM, LoginUserAccountForALM, CLSPrinterType), so every instance shares them, and a
 * later instance's integration step overwrites them.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using Microsoft.Win32;
using Selnevel.IJ.USetup.View;
using Selnevel.IJ.USetup.App;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.AppModel;
using Selnevel.IJ.USetup.ViewModel;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile;
using Selnevel.IJ.USetup.Debug;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel;
using Selnevel.IJ.MSetup.WPF.Debug;
using Selnevel.IJ.MSetup.WPF.App.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;

using A = Selnevel.IJ.USetup.View.Properties.Resources;
using B = Selnevel.IJ.MSetup.WPF.View.Properties.Resources;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// Application setting class
    /// </summary>
    internal class AppSettings : ICommonViewSettings, ICommonViewModelSettings, ICommonAppModelSettings, IUtilitySettings, IUSetupViewSettings, IViewSettings, IUSetupViewModelSettings, IViewModelSettings, IUSetupAppModelSettings, IAppModelSettings
    {
        #region App Mode Controller class

        #region Derived From ICommonViewSettings

        /// <summary>
        /// Evaluated per instance when it is constructed; SetLangID replaces it with the decimal
        /// LCID of the culture applied to the resources.
        /// </summary>
        public string ExeLangID { get; set; } = CultureSettingHandler.CurrentLangID;

        public string ExeLangCultureID { get; set; } = CultureInfo.CurrentCulture.Name;

        public string ExeResidence { get; set; } = "america";

        public int WaitTimeForAutoNavigated { get; set; } = 1500;

        public int WaitTimeForConnectionSuccess { get; set; } = 3000;

        public int TimeoutForPrinterSearchAfterCLS { get; set; } = 120000;

        public int TimeoutForPrinterSearchAfterCLSWithRebootPrinter { get; set; } = 150000;

        public int TimeoutForPrinterSearchAfterChangePCSsid { get; set; } = 20000;

        public int TimeoutForNetworkPrinter { get; set; } = 60000;

        public int WaitTimeForApPassCheck { get; set; } = 500;

        public bool IsUseDeskTopSmartGSXml { get; set; } = false;

        public int WaitTimeForDriverInstallProgressForWin7 { get; set; } = 300000;

        public int WaitTimeForDriverInstallProgressForWin8Later { get; set; } = 180000;

        public int WaitTimeForQueueCreatingProgress { get; set; } = 120000;

        public int WaitTimeForEndProgress { get; set; } = 1500;

        public int TimeoutForIVEC { get; set; } = 60000;

        public int TimerForUSBConnectManualDlg { get; set; } = 180000;

        public int TimeoutForSearchAllPrinters { get; set; } = 30000;

        public int RadioAntennaLevelLow { get; set; } = 50;

        public int RadioAntennaLevelHigh { get; set; } = 80;

        /// <summary>
        /// Stays IntPtr.Zero until some caller assigns a real window handle.
        /// </summary>
        public IntPtr ApplicationWindowHandle { get; set; } = IntPtr.Zero;

        public UInt32 EIRExecuteTimeout { get; set; } = 5 * 60 * 1000;
        #endregion

        public AccountType LoginUserAccount { get; set; } = AccountType.StandardUser;

        /// <summary>
        /// Computed on every read: AdminUser maps to Admin and every other account type, including
        /// the StandardUser default, maps to Standard, so it follows any USER value set by
        /// SetIntegrationParam.
        /// </summary>
        public USetupAccountType USetupLoginUserAccount
        {
            get
            {
                return this.LoginUserAccount == AccountType.AdminUser ? USetupAccountType.Admin : USetupAccountType.Standard;
            }
        }

        #region Application command line arguments

        /// <summary>
        /// Exposes the shared static CLSPrinterType through an instance property, so callers that
        /// hold only an interface see it; it stays PrinterType.Empty unless the integration file
        /// maps to IJ or EP.
        /// </summary>
        public PrinterType CLSPrinterTypeForOtherLayer
        {
            get
            {
                return AppSettings.CLSPrinterType;
            }
        }

        public bool GATarget { get; set; }

        public UInt32 AppAnalyzeSendTimeout { get; set; } = 3000;

        public string DotNetVersion { get; set; } = string.Empty;

        /// <summary>
        /// Null means no value was supplied; SetIntegrationParam replaces it only when the file
        /// carries a non-null value, and the same holds for AnalysisAgree and Over14Agree.
        /// </summary>
        public Nullable<Boolean> ServiceAgree { get; set; }

        public Nullable<Boolean> AnalysisAgree { get; set; }

        public OsMode CurrentOsMode { get; set; } = OsMode.Normal;

        public CpuArchitecture CurrentArc { get; set; } = CpuArchitecture.X86X64;

        public string CLSDeviceID { get; set; } = string.Empty;

        public string CLSLast5OfSerial { get; set; } = string.Empty;

        public string SelectedLangId { get; set; } = string.Empty;

        public USetupPromotionState CurrentUSetupPromotionState { get; set; } = USetupPromotionState.NotElevated;

        public string AgreeVersion { get; set; } = string.Empty;

        public Nullable<bool> Over14Agree { get; set; }

        public string UserLocale { get; set; } = string.Empty;

        public string IntegrationFolderName { get; set; } = string.Empty;

        public LaunchFromType LaunchFrom { get; set; }

        #endregion


        #region Static Property

        /// <summary>Common.Utility.Properties.UtilitySettings </summary>
        static internal string AppPackageFamilyName { get; set; } = "<PUBLISHER_ID>.SelnevelInkjetSmartConnect_<PUBLISHER_HASH>";

        static internal string AppVersion { get; set; } = string.Empty;

        static internal string GAUserId { get; set; } = string.Empty;

        /// <summary>
        /// Initialized once, when the type is first used, and then overwritten by every successful
        /// SetLangID, so it holds the language of the last instance that applied one.
        /// </summary>
        static internal string ExeLangIDForALM { get; set; } = CultureSettingHandler.CurrentLangID;

        static internal string LoginUserAccountForALM { get; set; } = string.Empty;

        static internal PrinterType CLSPrinterType { get; set; } = PrinterType.Empty;
        #endregion

        #region Construct

        /// <summary>
        /// ExtractParamValue yields an empty string when exeParams is null or holds no
        /// IntegrationFolderName entry, and then the integration step is skipped and all defaults
        /// stay.
        /// </summary>
        public AppSettings(IEnumerable<USetupExeParam> exeParams)
        {
            this.IntegrationFolderName = ExtractParamValue(exeParams, ExeParamName.IntegrationFolderName);
            if (!string.IsNullOrEmpty(this.IntegrationFolderName))
            {
                this.SetIntegrationParam();
            }

        }

        /// <summary>
        /// Unlike the other constructor, this one always runs the integration step; with an empty
        /// name Path.Combine drops that segment, so the file is looked for directly inside the
        /// local state folder.
        /// </summary>
        public AppSettings(string integrationFolderName)
        {
            this.IntegrationFolderName = integrationFolderName;
            CrossModelHandler.TraceLog($"Set IntegrationFolde {integrationFolderName}");
            this.SetIntegrationParam();
        }

        /// <summary>
        /// Each override is independent: a missing or unmapped field logs "is default" and keeps
        /// the current value, so a partial file changes only what it supplies. Static values set
        /// here outlive this instance.
        /// </summary>
        public void SetIntegrationParam()
        {
            // Read Integration file
            string cpToUSPath = Path.Combine(AppConstants.LocalStateFolder, this.IntegrationFolderName, AppConstants.CPToUSFileName);
            // The result decides whether anything is overridden; integrationData is only read
            // after result is known to be true.
            bool result = GeneralPurposeOperator.ReadJsonWithCopy(cpToUSPath, AppConstants.ApplicationFolder, out IntegrationDataFromUluruToUSetup integrationData);

            #region Gets the cpToUS path and then deletes it
            // Deletion runs before the read result is checked, so a file that failed to parse is
            // still removed. A failed delete is only logged, and the file stays in place.
            if (AppConstants.HasPackageID() && File.Exists(cpToUSPath))
            {
                try
                {
                    File.Delete(cpToUSPath);
                }
                catch (Exception ex)
                {
                    CrossModelHandler.TraceLog(ex.Message);
                }
            }
            #endregion
            // Returning here leaves every initializer default and every static value exactly as it
            // was before the call.
            if (!result) { CrossModelHandler.TraceLog("Integration File from Uluru Read Failed"); return; }

            // override variable USetupSettings and USetupAppModelSettings
            #region Set CommandParameter

            if (AppDictionaries.OsModeDictionary.TryGetValue(integrationData.MODE, out OsMode o))
            {
                // Assigned only when MODE is a key of OsModeDictionary; otherwise the default
                // OsMode.Normal, or an earlier value, is kept.
                this.CurrentOsMode = o;
                CrossModelHandler.TraceLog($"set MODE from Uluru: {this.CurrentOsMode.ToString()}");
            }
            else { CrossModelHandler.TraceLog("set MODE from Uluru is default"); }


            if (AppDictionaries.CpuArcDictionary.TryGetValue(integrationData.ARCH, out CpuArchitecture c))
            {
                this.CurrentArc = c;
                CrossModelHandler.TraceLog($"set ARCH from Uluru: {this.CurrentArc.ToString()}");
            }
            else { CrossModelHandler.TraceLog("set ARCH from Uluru is default"); }

            // override sampleUserAccount
            if (AppDictionaries.LoginUserAccountDictionary.TryGetValue(integrationData.USER, out AccountType a))
            {
                this.LoginUserAccount = a;
                // The ALM copy keeps the raw USER string, not the mapped enum, and is written only
                // when that string maps.
                LoginUserAccountForALM = integrationData.USER;
                CrossModelHandler.TraceLog($"set USER from Uluru: {this.LoginUserAccount.ToString()}");
            }
            else { CrossModelHandler.TraceLog("set USER from Uluru is default"); }

            // ELEVATE is a plain bool with no "default" branch, so every successful read sets the
            // promotion state, including back to NotElevated.
            if (integrationData.ELEVATE)
            {
                this.CurrentUSetupPromotionState = USetupPromotionState.Elevated;
            }
            else
            {
                this.CurrentUSetupPromotionState = USetupPromotionState.NotElevated;
            }
            CrossModelHandler.TraceLog($"set ELEVATE from Uluru: {this.CurrentUSetupPromotionState.ToString()}");

            // from Uluru: LANGID, ISGATARGET 
            this.SetLangID(integrationData.LANGID);

            // Like ELEVATE, this flag is always taken from the file once the read has succeeded.
            this.GATarget = integrationData.ISGATARGET;
            CrossModelHandler.TraceLog($"set ISGATARGET from Uluru: {this.GATarget.ToString()}");

            #endregion

            #region Set CrossModel

            if (!string.IsNullOrEmpty(integrationData.VERSION))
            {
                // Written to the static property, so every AppSettings instance and every later
                // reader sees this version.
                AppVersion = integrationData.VERSION;
                CrossModelHandler.TraceLog("set VERSION from Uluru: " + AppVersion);
            }
            else { CrossModelHandler.TraceLog("set VERSION from Uluru is default"); }

            if (!string.IsNullOrEmpty(integrationData.FAMILYNAME))
            {
                AppPackageFamilyName = integrationData.FAMILYNAME;
                CrossModelHandler.TraceLog("set FAMILYNAME from Uluru: " + AppPackageFamilyName);
            }
            else { CrossModelHandler.TraceLog("set FAMILYNAME from Uluru is default"); }

            if (!string.IsNullOrEmpty(integrationData.GAUSERID))
            {
                GAUserId = integrationData.GAUSERID;
                CrossModelHandler.TraceLog("set GAUSERID from Uluru: " + GAUserId);
            }
            else { CrossModelHandler.TraceLog("set GAUSERID from Uluru is default"); }

            if (integrationData.SERVICEAGREE != null)
            {
                this.ServiceAgree = integrationData.SERVICEAGREE;
                CrossModelHandler.TraceLog("set .SERVICEAGRE from Uluru: " + this.ServiceAgree);
            }
            else { CrossModelHandler.TraceLog("set SERVICEAGRE from Uluru is default"); }

            if (integrationData.ANALYSISAGREE != null)
            {
                this.AnalysisAgree = integrationData.ANALYSISAGREE;
                CrossModelHandler.TraceLog("set ANALYSISAGREE from Uluru: " + this.AnalysisAgree);
            }
            else { CrossModelHandler.TraceLog("set ANALYSISAGREE from Uluru is default"); }

            if (integrationData.OVER14AGREE != null)
            {
                this.Over14Agree = integrationData.OVER14AGREE;
                CrossModelHandler.TraceLog("set OVER14AGREE from Uluru: " + this.Over14Agree);
            }
            else { CrossModelHandler.TraceLog("set OVER14AGREE from Uluru is default"); }

            // The value only has to parse as UInt32 and is then stored as the original string: "3"
            // and " 3 " are accepted (the spaces are kept), while "-1", "1.2", an empty string or
            // null are rejected.
            if (UInt32.TryParse(integrationData.AGREEVERSION, out UInt32 _))
            {
                this.AgreeVersion = integrationData.AGREEVERSION;
                CrossModelHandler.TraceLog("set AGREEVERSION from Uluru: " + this.AgreeVersion);
            }
            else { CrossModelHandler.TraceLog("set AGREEVERSION from Uluru is default"); }

            // Only two-character values are taken, so "us" is accepted and "en-US" falls through
            // to the default branch.
            if (integrationData.USERLOCALE.Length == 2)
            {
                this.UserLocale = integrationData.USERLOCALE;
                CrossModelHandler.TraceLog("set USERLOCALE from Uluru: " + this.UserLocale);
            }
            else { CrossModelHandler.TraceLog("set USERLOCALE from Uluru is default"); }


            // DeviceId and serial
            if (!string.IsNullOrEmpty(integrationData.CLSDEVICEID))
            {
                // Although written without "this.", CLSDeviceID is an instance property, unlike
                // the static values in the block above.
                CLSDeviceID = integrationData.CLSDEVICEID;
                CrossModelHandler.TraceLog("set CLSDEVICEID from Uluru: " + CLSDeviceID);
            }
            else { CrossModelHandler.TraceLog("set CLSDEVICEID from Uluru is default"); }

            if (!string.IsNullOrEmpty(integrationData.CLSLAST5OFSERIAL))
            {
                CLSLast5OfSerial = integrationData.CLSLAST5OFSERIAL;
                CrossModelHandler.TraceLog("set CLSLAST5OFSERIAL from Uluru: " + CLSLast5OfSerial);
            }
            else { CrossModelHandler.TraceLog("set CLSLAST5OFSERIAL from Uluru is default"); }


            // printer

            if (AppDictionaries.ClsPrinterTypeDictionary.TryGetValue(integrationData.CLSPRINTERTYPE, out PrinterType pt))
            {
                // Only IJ and EP change the static type; any other mapped value leaves
                // CLSPrinterType as it was, yet the log line still reports it.
                switch (pt)
                {
                    case PrinterType.IJ:
                        {
                            AppSettings.CLSPrinterType = PrinterType.IJ;
                            break;
                        }
                    case PrinterType.EP:
                        {
                            AppSettings.CLSPrinterType = PrinterType.EP;
                            break;
                        }
                }
                CrossModelHandler.TraceLog("set CLSPRINTERTYPE from Uluru: " + CLSPrinterType.ToString());
            }
            else { CrossModelHandler.TraceLog("set CLSPRINTERTYPE from Uluru is default"); }

            // launch from
            if (AppDictionaries.LaunchFromTypeDictionary.TryGetValue(integrationData.LAUNCHFROM, out LaunchFromType l))
            {
                // When LAUNCHFROM does not map, LaunchFrom keeps the default value of its enum,
                // because the property has no initializer.
                this.LaunchFrom = l;
                CrossModelHandler.TraceLog("set LAUNCHFROM from Uluru: " + this.LaunchFrom.ToString());
            }
            else { CrossModelHandler.TraceLog("set LAUNCHFROM from Uluru is default"); }

            #endregion
        }

        #endregion

        #region SetLangID
        /// <summary>
        /// Turns a Windows LCID into a culture name and applies it only if SupportedLangList
        /// contains that name. Otherwise it falls back to the assembly's neutral resources
        /// language, and if there is none it keeps the current language. For example, 1033 gives
        /// "en-US"; if the list lacks it and the neutral language is "en", langID becomes 9. An
        /// LCID that CultureInfo rejects throws, and the catch keeps the defaults.
        /// </summary>
        private void SetLangID(int langID)
        {
            try
            {
                string cultureName = new CultureInfo(langID).Name;
                if (!AppConstants.SupportedLangList.Contains(cultureName))
                {
                    var neutralLang = GetNeutralLangCultureOrEmpty();
                    if (string.IsNullOrEmpty(neutralLang))
                    {
                        CrossModelHandler.TraceLog("set LANGID from Uluru is default");
                        return;
                    }
                    else
                    {
                        // The neutral culture is used without checking it against
                        // SupportedLangList.
                        langID = new CultureInfo(neutralLang).LCID;
                    }
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(ex.Message);
                CrossModelHandler.TraceLog("set LANGID from Uluru is default");
                return;
            }

            // Both resource classes get the same LCID so the two resource sets stay in one
            // language. ExeLangID is then read back from A.Culture rather than from langID, and
            // the previous value is kept when that culture is null.
            CultureSettingHandler.SetLangID<A>(langID);
            CultureSettingHandler.SetLangID<B>(langID);
            this.ExeLangID = A.Culture?.LCID.ToString(CultureInfo.InvariantCulture) ?? this.ExeLangID;
            this.ExeLangCultureID = A.Culture?.Name ?? this.ExeLangCultureID;
            ExeLangIDForALM = this.ExeLangID;
            // Logs langID after any fallback, so it shows the LCID actually applied, for example 9
            // rather than 1033.
            CrossModelHandler.TraceLog("set LANGID from Uluru: " + langID.ToString());
        }

        /// <summary>
        /// Scans the custom attributes of the assembly that contains this code and returns the
        /// culture name of a NeutralResourcesLanguageAttribute. It returns an empty string when
        /// there is none or when reading the attributes throws, and SetLangID treats that as "keep
        /// the current language".
        /// </summary>
        private static string GetNeutralLangCultureOrEmpty()
        {
            try
            {
                string deft = string.Empty;
                Attribute[] attrs = Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly());
                foreach (Attribute attr in attrs)
                {
                    if (attr is NeutralResourcesLanguageAttribute nl)
                    {
                        deft = nl.CultureName;
                    }
                }
                return deft;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion

        #region ExtractParamValue
        /// <summary>
        /// Returns the value of the first parameter whose name matches, so a duplicate entry is
        /// ignored. A null list, null entries, no match or a null value all give string.Empty,
        /// never null.
        /// </summary>
        private static string ExtractParamValue(IEnumerable<USetupExeParam> exeParams, ExeParamName paramName)
        {
            return exeParams?.FirstOrDefault(ep => ep?.ParamName == paramName)?.ParamValue ?? string.Empty;
        }
        #endregion

        #endregion
    }
}
