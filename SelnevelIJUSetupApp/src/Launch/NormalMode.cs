using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.MSetup.WPF.AppModel.AppAnalyze;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.AppAnalyze;
using Selnevel.IJ.USetup.AppModel.Factories;
using Selnevel.IJ.USetup.AppModel.USetupAppModels;
using Selnevel.IJ.USetup.WPF.AppModel.ALM;

namespace Selnevel.IJ.USetup.App.Launch
{
    /// <summary>
    /// The wizard (/U): the settings from the companion app's integration file, the constants and tables of
    /// every layer, the consent to sending information, the core's wiring, the use-case and view-model
    /// factories, then the main window on the first screen.
    /// </summary>
    internal partial class NormalMode : USetupExeModeBase
    {
        /// <summary>
        /// The first screen.
        /// </summary>
        internal const string FirstViewModelName = "UsCommonProductsDLViewModel";

        /// <summary>
        /// The use cases of the run; ended when the program ends.
        /// </summary>
        internal USetupUseCaseFactory UseCaseFactory { get; private set; }

        protected override void Run(List<USetupExeParam> exeParamList)
        {
            var appSettings = new AppSettings(exeParamList);
            var appConstants = new AppConstants();
            var appDictionaries = new AppDictionaries();
            AppSettingHandler.SetConstants(appConstants);
            AppSettingHandler.SetSettings(appSettings);
            AppSettingHandler.SetDictionaries(appDictionaries);

            USetupStartupProcesses.DecisionSendingInfoAgree();
            USetupStartupProcesses.SetAppAnalyzeSettings();
            InitializeAppAnalyze(exeParamList);
            InitializeALM(USetupAlmTags.AlmTagActionDictionary);

            // The core: its constants and tables, and the app's handlers its use cases are initialized with.
            CoreConstants.Constants = new AppCoreConstants(appConstants, appSettings);
            CoreDictionaries.Dictionaries = appDictionaries;
            var folders = appDictionaries.DLProcessTypeFolderDictionary;
            MSetupCoreHandlers.XMLCheckHandler = new MSetupXMLCheckHandler(appConstants.RequiredAppList, appConstants.IgnoreAppList, appSettings.ExeLangID);
            MSetupCoreHandlers.DLSrcDstMakeHandler = new MSetupDLSrcDstMakeHandler(appConstants.DOWNLOAD_FOLDER,
                folders[DLProcessType.LatestXml], folders[DLProcessType.SendDetailXml], folders[DLProcessType.PassInformationXml],
                folders[DLProcessType.Module], folders[DLProcessType.SmartGS], appConstants.COMMON_LATEST_XML_URL, appConstants.MODEL_LATEST_XML_URL,
                appConstants.SEND_DETAILS_XML_URL, appConstants.SMARTGS_CONTENTS_URL_STR, appSettings.ExeLangID, appSettings.ExeResidence);
            MSetupCoreHandlers.GetApplicationUniqueInfoHandler = new MSetupGetApplicationUniqueInfoHandler(appConstants.PROXY_NAME,
                () => appSettings.ApplicationWindowHandle, () => AppModelResources.ProxyTitle, () => AppModelResources.ProxyDescription);

            this.UseCaseFactory = new USetupUseCaseFactory(AppDictionaries.USetupUseCaseTypeDictionary, AppDictionaries.BaseMsUseCaseTypeDictionary,
                AppDictionaries.UseCaseServiceTypeDictionary, AppDictionaries.ServiceDllWrapperTypeDictionary, AppDictionaries.DllWrapperArgsDictionary);
            var viewModelFactory = new ViewModelFactory(AppDictionaries.ViewModelUSetupUseCaseTypeDictionary,
                AppDictionaries.ViewModelRouteNavigatorTypeDictionary, this.UseCaseFactory.GetAppUseCase);

            this.OpenMainWindow(viewModelFactory);
        }

        /// <summary>
        /// Opens the main window on the first screen; the use cases end with the window.
        /// </summary>
        protected virtual void OpenMainWindow(IViewModelFactory viewModelFactory)
        {
            this.ShowMainWindow(viewModelFactory);
        }

        /// <summary>
        /// The window itself (NormalMode.Window.cs, with the view layer).
        /// </summary>
        partial void ShowMainWindow(IViewModelFactory viewModelFactory);

        /// <summary>
        /// Sets up the GA events by the GA mode (the /GA parameter, else the stored setting): written to files
        /// (FILE), none (NONE), sent to the debug measurement (SENDDEBUG) or to the release one.
        /// </summary>
        private static void InitializeAppAnalyze(List<USetupExeParam> exeParamList)
        {
            var gaMode = exeParamList.LastOrDefault(p => p.ParamName == ExeParamName.GAMode)?.ParamValue
                ?? AppSettingHandler.GetConfiguration(ExeParamName.GAMode) as string;
            if (gaMode == AppConstants.EXEPARAM_GAMODE_VALUE_NONE)
            {
                return;
            }

            var isDebug = gaMode == AppConstants.EXEPARAM_GAMODE_VALUE_SENDDEBUG;
            var eventParams = USetupEventDictionaries.GaParamDictionary.Concat(EventDictionaries.GaParamDictionary)
                .GroupBy(pair => pair.Key).ToDictionary(group => group.Key, group => group.First().Value);
            CrossModelHandler.InitializeAppAnalyze(AppConstants.AppAnalyzeUrl,
                gaMode == AppConstants.EXEPARAM_GAMODE_VALUE_FILE ? AppConstants.TrackingOutputPath : null,
                isDebug ? AppConstants.DebugMeasurementID : AppConstants.ReleaseMeasurementID,
                isDebug ? AppConstants.DebugApiSecret : AppConstants.ReleaseApiSecret,
                AppSettings.GAUserId, eventParams, USetupAppAnalyzeUserProperties.GaUserPropDictionaryFunc);
        }
    }
}
