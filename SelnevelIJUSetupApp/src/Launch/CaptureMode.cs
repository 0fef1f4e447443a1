/*
 * Runs the app in capture mode: after the debug-DLL check, it sets the capture flag and empties
 * the unsupported-device list (the ?. skips a null list). It then shows a capture window given the
 * screen-ID dictionaries and a language callback.
 */
using System.Collections.Generic;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.MSetup.WPF.Debug.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.View;
using Selnevel.IJ.USetup.AppModel.Properties;

namespace Selnevel.IJ.USetup.App.Launch
{
    internal class CaptureMode : USetupExeModeBase
    {
        protected override void Run(List<USetupExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();

            DebugSettings.IsCaptureMode = true;
            USetupAppModelConstants.Constants.UnsupportedDeviceIDList?.Clear();

            new USetupCaptureModeWindow(AppDictionaries.ViewModelNameScreenIdDictionary, AppDictionaries.PopupScreenIdDictionary, AppDictionaries.MessageBoxScreenIdDictionary, AppDictionaries.ViewModelUSetupUseCaseTypeDictionary, ChangeAppSettingsForCaptureMode).Show();
        }

        protected override void InitializeLog()
        {
            InitializeLogger();
        }

        /// <summary>
        /// The window calls this as its language callback, and it sets the same language ID on both
        /// the MSetup and USetup View resource sets.
        /// </summary>
        private static void ChangeAppSettingsForCaptureMode(int langID)
        {
            CultureSettingHandler.SetLangID<MSetup.WPF.View.Properties.Resources>(langID);
            CultureSettingHandler.SetLangID<USetup.View.Properties.Resources>(langID);
        }
    }
}
