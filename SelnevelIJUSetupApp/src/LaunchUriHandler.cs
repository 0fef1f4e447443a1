/*
 * Starts another app through a custom URI scheme with `Windows.System.Launcher`, restricting the
 * handler to one package family. `LaunchUluru` sends the return parameter with a `ValueSet` built
 * from the exit parameters, while `SuspendUluru` sends the suspend parameter with no data. Both
 * routes end in `LaunchUluruByParam`, which forms the URI as "{AppUriName}:{param}". The launch
 * operation is discarded, so neither its completion nor its result is observed here.
 */
using Windows.Foundation.Collections;
using Windows.System;
using Selnevel.IJ.USetup.AppModel.AppInterfaces;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.USetup.App
{
    /// <summary>
    /// ランチャーストアアプリ経由でULURUを起動するハンドラ
    ///   (USetupAppConstant.cs AppUriNameの設定に依存)
    /// </summary>
    public class LaunchUriHandler : ILaunchUriHandler
    {
        /// <summary>
        /// ULURUへデータ連携せずに起動する
        /// </summary>
        /// <param name="exitParams">起動パラメータ</param>
        public void LaunchUluru(IReadOnlyDictionary<ExitParamName, object> exitParams)
        {
            // Only the entries that `CreateInputData` recognizes reach the target app.
            ValueSet inputData = CreateInputData(exitParams);
            LaunchUluruByParam(AppConstants.PROTOCOL_EXEPARAM_RETURN, inputData);
        }

        /// <summary>
        ///  中断時にULURU連携の情報が入力している為に。
        /// </summary>
        internal static void SuspendUluru()
        {
            LaunchUluruByParam(AppConstants.PROTOCOL_EXEPARAM_SUSPEND);
        }

        /// <summary>
        /// ULURUを起動する
        /// </summary>
        /// <param name="param"></param>
        /// <param name="inputData"></param>
        private static void LaunchUluruByParam(string param, ValueSet inputData)
        {
            // ファミリーネーム取得
            Uri uri = new Uri($"{AppConstants.AppUriName}:{param}");
            // Setting `TargetApplicationPackageFamilyName` makes only the app with that package
            // family handle the URI, even if others register the same scheme.
            LauncherOptions launcherOptions = new LauncherOptions { TargetApplicationPackageFamilyName = AppSettings.AppPackageFamilyName };

            // The async operation is not awaited, so this returns before the target app starts and
            // any launch failure goes unnoticed here.
            _ = Launcher.LaunchUriAsync(uri, launcherOptions, inputData);
        }

        /// <summary>
        /// ULURUを起動する
        /// </summary>
        /// <param name="param"></param>
        private static void LaunchUluruByParam(string param)
        {
            // Passes null input data, so the launch carries only the URI.
            LaunchUluruByParam(param, null);
        }

        /// <summary>
        /// 起動パラメータからValueSetを生成する
        /// </summary>
        /// <param name="exitParams">起動パラメータ</param>
        /// <returns>ValueSet</returns>
        private static ValueSet CreateInputData(IReadOnlyDictionary<ExitParamName, object> exitParams)
        {
            ValueSet inputData = new ValueSet();
            // Null parameters give an empty `ValueSet`, which is still logged by nobody and
            // returned as-is.
            if (exitParams == null)
            {
                return inputData;
            }

            foreach (var param in exitParams)
            {
                // Only `IntegrationFolderName` is forwarded; every other exit parameter is
                // dropped.
                if (param.Key == ExitParamName.IntegrationFolderName)
                {
                    // A missing or non-string value becomes an empty string, so the key is always
                    // sent once this entry exists.
                    string folderName = param.Value as string ?? string.Empty;
                    inputData.Add(AppConstants.PROTOCOL_EXEPARAM_INTEGRATIONFOLDERNAME, folderName);
                }
            }

            // データ連携テスト用
            CrossModelHandler.TraceLog(string.Join("\n", inputData.Select((param) => param.Key + " : " + param.Value?.ToString())));

            return inputData;
        }
    }
}
