/*
 * Provides the custom entry point of the WPF application. `Main` registers close processing, hooks
 * `Startup` so the command-line arguments reach `CommonApp`, and runs the message loop. Whatever
 * happens, the `finally` block runs the close processor, deletes temporary download, device-list
 * and integration files, logs the end and releases the mutex. Exceptions are logged with their
 * whole inner-exception chain and are not rethrown.
 */
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.USetupAppModels;
using Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using System;
using System.IO;

namespace Selnevel.IJ.USetup.App
{
    /// <summary>
    /// USetupApp
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class USetupApp
    {
        #region "プロパティ"
        /// <summary>
        /// The mode and parameter dictionaries configure how `CommonApp` interprets the launch
        /// arguments. As a static readonly field, it is built during type initialization, before
        /// `Main` runs.
        /// </summary>
        private static readonly CommonApp<ExeMode, ExeParamName> CommonApp
            = new CommonApp<ExeMode, ExeParamName>(
                AppDictionaries.ExeModeDictionary,
                AppDictionaries.ExeModeTypeDictionary,
                AppDictionaries.ExeParamDictionary,
                AppDictionaries.ExeParamNameValueConditionDictionary);

        /// <summary>
        /// WPF requires the UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            try
            {
                // Registering before the application object exists means close processing is in
                // place even if startup fails.
                new USetupCloseProcesses(new LaunchUriHandler()).RegisterCloseProcess();
                USetupApp app = new USetupApp();

                // `Startup` is raised from inside `Run`, so the handler must be attached before
                // that call.
                app.Startup += new System.Windows.StartupEventHandler(App_Startup);

                app.InitializeComponent();
                // `Run` blocks until the application shuts down; its exit code is discarded.
                _ = app.Run();
            }
            catch (Exception ex)
            {
                // The logger may be null, in which case nothing is written.
                LoggerFactory.GetLogger()?.TraceLog("Error Close / Exception : " + ex.Message + " / source : " + ex.Source + " / stackTrace : " + ex.StackTrace);

                Exception inner = ex.InnerException;
                // Walks the whole inner-exception chain so that the root cause is logged too.
                while (inner != null)
                {
                    LoggerFactory.GetLogger()?.TraceLog("Error Close / InnerException : " + inner.Message + " / source : " + inner.Source + " / stackTrace : " + inner.StackTrace);

                    inner = inner.InnerException;
                }
            }
            finally
            {
                // アプリケーションを終了するための処理をシーケンス外から行うのは変だが、
                // OS起動を伴う場合はアプリケーションに復帰しないので、シーケンス内部で
                // 呼ばれる保障がない。
                AppCloseProcessor.Execute();

                // DLの一時ファイルを削除
                MSetupDLSrcDstMakeHandler.DeleteDLFile();

                // 対象機種リストファイルを削除
                DeleteDeviceList();

                // インテグレーションファイルを削除
                DeleteIntegrationFile();

                // 終了時の情報を収集する
                CrossModelHandler.TraceLog("USetup End");

                // Releasing the mutex happens last, after all cleanup, so that a new instance only
                // starts after the files are gone.
                USetupExeModeBase.ResetMutex();
            }
        }

        /// <summary>
        /// Deletes the copies in `ApplicationFolder`; the originals under `DeviceListFolder` are
        /// not touched.
        /// </summary>
        private static void DeleteDeviceList()
        {
            string filePathIJUnsuppotList = Path.Combine(AppConstants.ApplicationFolder, AppConstants.IJUnsupportListName);
            string filePathEPSuppotList = Path.Combine(AppConstants.ApplicationFolder, AppConstants.EPSupportListName);

            // Both deletions share one `try`, so if the first throws, the second file is left in
            // place and only the message is logged.
            try
            {
                if (File.Exists(filePathIJUnsuppotList))
                {
                    File.Delete(filePathIJUnsuppotList);
                }

                // EP対象機種リストファイルを削除
                if (File.Exists(filePathEPSuppotList))
                {
                    // The second list file is removed as well when present.
                    File.Delete(filePathEPSuppotList);
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the integration files left in `ApplicationFolder`.
        /// </summary>
        private static void DeleteIntegrationFile()
        {
            string filePathCPIntegration = Path.Combine(AppConstants.ApplicationFolder, AppConstants.CPToUSFileName);
            string filePathEPMIntegration = Path.Combine(AppConstants.ApplicationFolder, AppConstants.EPMToUSFileName);

            // As with the device lists, one failure skips the remaining deletion and is only
            // logged.
            try
            {
                if (File.Exists(filePathCPIntegration))
                {
                    File.Delete(filePathCPIntegration);
                }

                // EPMインテグレーションファイルを削除
                if (File.Exists(filePathEPMIntegration))
                {
                    File.Delete(filePathEPMIntegration);
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(ex.Message);
            }
        }

        #endregion

        #region "プロパティ"
        /// <summary>
        /// Startup Evnets
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void App_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            // アプリケーションの開始
            if (e?.Args == null)
            {
                // Requests shutdown when no argument array is available.
                System.Windows.Application.Current.Shutdown();
            }

            // The raw argument array is handed to `CommonApp`, configured by the dictionaries
            // above.
            CommonApp.Run(e.Args);
        }
        #endregion
    }
}
