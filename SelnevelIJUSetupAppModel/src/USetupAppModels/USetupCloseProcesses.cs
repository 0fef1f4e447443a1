/*
 * Registers the shutdown work for setup as five separate AppCloseProcessor callbacks: stop packet
 * capture, return to Uluru, send ALM, send GA, and log installer results. Returning to Uluru
 * writes an integration JSON file under LocalStateFolder and then launches Uluru with the same
 * IntegrationFolderName as an exit parameter. The JSON values come from EPMasterSetup's
 * integration data when that app ran successfully; otherwise they are gathered from stored
 * printers and installers. A static stopwatch started at registration and stopped in
 * CollectAndSendAlm supplies the setup time, so RegisterCloseProcess must run before close for
 * that figure to mean anything.
 */
namespace Selnevel.IJ.USetup.AppModel.USetupAppModels
{
    using Selnevel.IJ.Common.AppModel.Base;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Activity;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.AppModel.ALM;
    using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.USetup.AppModel.ALM;
    using Selnevel.IJ.USetup.AppModel.AppInterfaces;
    using Selnevel.IJ.USetup.AppModel.Properties;
    using Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile;
    using Selnevel.IJ.USetup.ViewModel.Properties;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using USetup.WPF.AppModel.ALM;

    /// <summary>
    /// USetupのシャットダウン処理を束ねるクラス
    /// </summary>
    public class USetupCloseProcesses
    {
        /// <summary>
        /// アプリケーション起動用のRequestHandler
        /// </summary>
        private readonly ILaunchUriHandler launchUriHandler;

        /// <summary>
        /// セットアップ時間計測用のストップウォッチ
        /// </summary>
        private static Stopwatch sw = new Stopwatch();

        /// <summary>
        /// Testprint可能か
        /// </summary>
        public static Selnevel.IJ.Common.Utility.ICrossModel.IUsageInfo AvailableTestPrint { get; } = new UsageInfo("AvailableTestPrint");

        /// <summary>
        /// USetup側で再起動が必要か
        /// </summary>
        public static Selnevel.IJ.Common.Utility.ICrossModel.IUsageInfo IsNeedRebootForUsageInfo { get; } = new UsageInfo("IsNeedRebootForUsageInfo");

        /// <summary>
        /// Initializes a new instance of the <see cref="USetupCloseProcesses"/> class.
        /// </summary>
        /// <param name="launchUriHandler">Urlを起動する為のインスタンス</param>
        public USetupCloseProcesses(ILaunchUriHandler launchUriHandler)
        {
            // The handler is required here, so the null-conditional call in ReturnToUluru never
            // skips the launch for an instance built through this constructor.
            this.launchUriHandler = launchUriHandler ?? throw new ArgumentNullException(nameof(launchUriHandler));
        }

        /// <summary>
        /// Register all shutdown processes
        /// </summary>
        public void RegisterCloseProcess()
        {
            // The stopwatch is static and never reset, so its elapsed time adds up over every
            // Start/Stop cycle in the process; calling Start while it is already running has no
            // effect.
            sw.Start();
            AppCloseProcessor.RegistProcess(() =>
            {
                CrossModelHandler.StopPacketCapture();
            });
            AppCloseProcessor.RegistProcess(() =>
            {
                ReturnToUluru();
            });
            AppCloseProcessor.RegistProcess(() =>
            {
                CollectAndSendAlm();
            });
            AppCloseProcessor.RegistProcess(() =>
            {
                CollectAndSendGa();
            });
            AppCloseProcessor.RegistProcess(() =>
            {
                CollectAppInstallLog();
            });
        }

        /// <summary>
        /// ゆるるに返却する情報
        /// </summary>
        private static System.Collections.Generic.IReadOnlyDictionary<Properties.ExitParamName, object> CreateExitParameters() => new System.Collections.Generic.Dictionary<Properties.ExitParamName, object>
        {
            [Properties.ExitParamName.IntegrationFolderName] = USetupAppModelSettings.IntegrationFolderName,
        };

        /// <summary>
        /// ALM情報を収集し配信を行う
        /// </summary>
        private static void CollectAndSendAlm()
        {
            // TotalSeconds is truncated by the uint cast, so 125.9 seconds is sent as 125.
            sw.Stop();
            // 初回セットアップ完了のALMを送信
            MSetupAlmUsageInfo.CreateAndUpdate(MSetupAlmTags.SetupTime, (uint)sw.Elapsed.TotalSeconds);
            // The install date is local time with its UTC offset; the invariant culture keeps the
            // separators fixed whatever the user's culture is.
            USetupAlmUsageInfo.CreateAndUpdate(USetup.WPF.AppModel.ALM.USetupAlmTags.InstallDate,
                DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture));
            // Only the last stored record is used; with none, consent goes out as false and the
            // library path as null.
            var almLibPath = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>()
                .ListAllAsReadOnly().LastOrDefault();

            CrossModelHandler.SetIsAgreeSendALM(almLibPath?.IsAgreeSendALM ?? false);
            CrossModelHandler.SetAlmLibPath(almLibPath?.AlmLibPath);
            // The ALM send is passed as a callback to
            // ActivityHistory.ConvertAllActivityVmNameToBaseVmNameTemp rather than called
            // directly.
            ActivityHistory.ConvertAllActivityVmNameToBaseVmNameTemp(() => CrossModelHandler.CollectAndSendAlm());
        }

        /// <summary>
        /// GA情報を収集し配信を行う
        /// </summary>
        private static void CollectAndSendGa()
        {
            // SmartGS中断のイベントを挿入する
            if (IsSmartGSCanceled())
            {
                // The app-close event is added only when IsSmartGSCanceled returns true; the
                // page-view and setup-end events below are always added.
                CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_sgs_appclose);
            }

            // 最終PVイベントを挿入する
            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_pageview);

            // 初回セットアップ完了の挿入する
            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_setupend);

            // A separate stopwatch times only the wait, because sw measures the whole setup.
            var sw2 = new Stopwatch();
            sw2.Start();

            // GA配信のためにスレッドが終了しないか残っている場合、待ち時間分のみ待機させる
            while (CrossModelHandler.IsAppAnalyzeSendRemains())
            {
                // The loop polls without sleeping and ends either when no analytics send remains
                // or when more than AppAnalyzeSendTimeout milliseconds have passed.
                if (sw2.ElapsedMilliseconds > AppModelSettings.AppAnalyzeSendTimeout)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// SmartGSの途中キャンセルが行われたかどうか
        /// </summary>
        /// <returns>判定結果</returns>
        private static bool IsSmartGSCanceled()
        {
            // A null last activity fails both name comparisons, so the method returns false.
            var lastVm = ActivityHistory.LastAsClone;
            if (lastVm?.ViewModelName != "SmartGSViewModel" && lastVm?.ViewModelName != "UsSmartGSViewModel")
            {
                return false;
            }

            // The result is true only when the last screen is one of the two SmartGS view models
            // and its last executed command is not SmartGsCancel; a SmartGS screen with no
            // executed commands also gives true.
            if (lastVm.ExecutedCommandList.Count > 0)
            {
                var command = lastVm.ExecutedCommandList.Last();
                // The command name is compared with the enum member's name as produced by
                // ToString.
                if (command?.CommandName == Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.SmartGsCancel.ToString())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 各インストーラーの実行結果を記録する
        /// </summary>
        private static void CollectAppInstallLog()
        {
            // アプリのインストール成否のログを記録する
            foreach (var appInstaller in StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly())
            {
                // Writes one trace line per installer, for example "[A1] result:Failed /
                // IsNeedReboot:NeedReboot".
                CrossModelHandler.TraceLog(
                string.Format(
                        CultureInfo.InvariantCulture,
                        "[{0}] result:{1} / IsNeedReboot:{2}",
                        appInstaller.AppID,
                        appInstaller.IsSuccess ? "Success" : "Failed",
                        appInstaller.IsNeedReboot ? "NeedReboot" : "NoNeed"
                    ),
                "CollectAppInstallLog");
            }

            // ドライバのインストール成否のログを記録する
            foreach (var drvInstaller in StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly())
            {
                // Driver installers use the same format and tag, so their lines can be told apart
                // from app lines only by AppID.
                CrossModelHandler.TraceLog(
                string.Format(
                        CultureInfo.InvariantCulture,
                        "[{0}] result:{1} / IsNeedReboot:{2}",
                        drvInstaller.AppID,
                        drvInstaller.IsSuccess ? "Success" : "Failed",
                        drvInstaller.IsNeedReboot ? "NeedReboot" : "NoNeed"
                    ),
                "CollectAppInstallLog");
            }
        }

        /// <summary>
        /// The JSON file is written before the launch call; CreateIntegratinoFileForUluru swallows
        /// its own exceptions, so Uluru is launched even when no file was written.
        /// </summary>
        private void ReturnToUluru()
        {
            // ゆるるに返却する情報
            var exitParameters = CreateExitParameters();
            // MPPからゆるるに送信するJSONファイルを作成する
            CreateIntegratinoFileForUluru();
            // ゆるるを起動する
            this.launchUriHandler?.LaunchUluru(exitParameters);
        }

        /// <summary>
        /// MPPからゆるるへ返却するインテグレーション用のJSONを作成する
        /// </summary>
        private static void CreateIntegratinoFileForUluru()
        {
            // Any exception in this method is caught and discarded, so a failed step leaves the
            // file unwritten and the caller keeps going.
            try
            {
                // 返却するJSONファイルの初期化
                var json = new IntegrationDataFromUSetupToUluru();
                // 画面IDの取得
                var model = ActivityHistory.LastAsClone;
                // EXIT is set only when the last screen's view model name has an entry in the map;
                // otherwise it keeps its default.
                if (USetupAppModelDictionaries.ViewModelNameScreenIdDictionary.TryGetValue(model?.ViewModelName ?? string.Empty, out string screenId))
                {
                    // USetup共通情報
                    json.EXIT = screenId;
                }

                // ISLIMITED is true when the admin-rights flag is false or null.
                json.ISLIMITED = USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth != true;

                // EPMasterSetupをインストールしようとしたか、それが成功しているか確認する
                if (StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>()
                    .ListAllAsReadOnly().Where(x => x.AppID == USetupAppModelConstants.EPMasterSetupAppID).FirstOrDefault()
                    ?.IsSuccess == true)
                {
                    // 括弧併せを誤るのを防ぐためにローカル変数で処理
                    var integrationData = StorageFactory.GetSharedInstanceAsReadOnly<IIntegartionDataFromEPMasterSetupToUSetup>()
                    .ListAllAsReadOnly().FirstOrDefault();
                    // This branch runs when the first execution record for EPMasterSetupAppID
                    // reports IsSuccess true; a missing record or a null IsSuccess falls through
                    // to the else branch. Only the first stored integration record is read, and a
                    // null RESULT is recorded as failure.
                    if (integrationData != null)
                    {
                        // JSONファイルを更新
                        // 成功でなければ失敗として記録する
                        json.RESULT = integrationData.RESULT ?? USetupAppModelConstants.EPMPARAM_SETUPRESULT_VALUE_FAIL;
                        // 各値も転記しておく
                        json.RESTART = integrationData.RESTART;
                        // These values are copied unchanged from EPMasterSetup's data.
                        json.PRTNAME = integrationData.PRTNAME;
                        json.SERIAL = integrationData.SERIAL;
                        json.USB = integrationData.USB;
                        json.PRTICONNAME = integrationData.PRTICONNAME;

                        // USBかネットワークかを判別させる
                        if (integrationData.USB == 1)
                        {
                            // Only USB == 1 selects the USB end type; any other value, including
                            // 0, selects network.
                            json.ENDTYPE = USetupAppModelConstants.PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_USB;
                        }
                        else
                        {
                            json.ENDTYPE = USetupAppModelConstants.PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_NW;
                        }

                        // TESTPRINTが出ているか否か
                        json.TESTPRINT = integrationData.TESTPRINT;
                    }

                    // These two checks run even when integrationData is null, so they use
                    // null-conditional access.
                    if (integrationData?.TESTPRINT == true)
                    {
                        // AvailableTestPrint is updated only when TESTPRINT is true; otherwise
                        // this branch records nothing.
                        AvailableTestPrint.UpdateByValue(TestPrintResult.Available);
                    }

                    // 再起動要否情報を赤外線通信用に渡してやる
                    if (integrationData?.RESTART == 1)
                    {
                        // Reboot need is recorded only when RESTART is 1; any other value leaves
                        // the usage info as it was.
                        IsNeedRebootForUsageInfo?.UpdateByValue(true);
                    }
                }
                else
                {
                    // EP-Masterをインストールしなかった時の挙動
                    // 画面完了ボタンを押してたら成功として扱う
                    json.RESULT = model?.ExecutedCommandList?.LastOrDefault()?.CommandType == ViewCommandType.ForceTerminateOnUSetup ?
                        USetupAppModelConstants.PROTOCOL_EXEPARAM_RETURN_RESULT_SUCCESS : USetupAppModelConstants.PROTOCOL_EXEPARAM_RETURN_RESULT_FAIL;
                    // RESULT above is success only when the last command of the last screen is
                    // ForceTerminateOnUSetup; no screen or no command counts as fail. IsNeedReboot
                    // also writes its answer to IsNeedRebootForUsageInfo.
                    json.RESTART = IsNeedReboot() ? 1 : 0;

                    // プリンタ行列の取得しておいて後はかき集めてみる
                    var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly()?.LastOrDefault();
                    // Values come from the last stored printer; with none, the strings are empty
                    // and USB is 0.
                    json.PRTNAME = printer?.DeviceID ?? string.Empty;
                    json.SERIAL = printer?.SerialNumber ?? string.Empty;
                    // USB is 1 exactly when the printer object implements IUsbPrinter.
                    json.USB = printer is IUsbPrinter ? 1 : 0;
                    json.ENDTYPE = printer?.GotoWebType ?? string.Empty;
                    var drv = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly()?.LastOrDefault();
                    // The icon name comes from the last driver installer, whether or not it
                    // succeeded.
                    json.PRTICONNAME = drv?.PrinterName ?? string.Empty;
                    json.TESTPRINT = IsAvailableTestPrint();
                }

                // The file name sits under the same IntegrationFolderName that
                // CreateExitParameters hands to Uluru.
                GeneralPurposeOperator.WriteJson(
                    Path.Combine(
                        USetupAppModelConstants.LocalStateFolder,
                        USetupAppModelSettings.IntegrationFolderName,
                        USetupAppModelConstants.USToCPFileName),
                    json);
            }
            catch (System.Exception)
            {
                // 事実上返却できなかったら素通ししてたんで流しとく
            }
        }

        /// <summary>
        /// インストーラーの結果から再起動が必要かを判定する
        /// </summary>
        /// <returns> true ならば再起動要</returns>
        private static bool IsNeedReboot()
        {
            // A reboot is needed when any app installer or any driver installer reports
            // IsNeedReboot.
            var appInstaller = StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>()
                .ListAllAsReadOnly()
                .Where(x => x.IsNeedReboot)
                .FirstOrDefault();
            var drvInstaller = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>()
                .ListAllAsReadOnly()
                .Where(x => x.IsNeedReboot)
                .FirstOrDefault();
            var isNeedReboot = appInstaller != null || drvInstaller != null;
            // Every call overwrites the usage info, including with false.
            IsNeedRebootForUsageInfo?.UpdateByValue(isNeedReboot);
            return isNeedReboot;
        }

        /// <summary>
        /// Checks run in order, and the first failing check returns false: a successful driver
        /// installer, the runtime environment, reboot need, then the XML step.
        /// </summary>
        private static bool IsAvailableTestPrint()
        {
            // テストプリントを行わせるか判定するためにプリンタドライバインストーラを引っ張ってくる
            // プリンタドライバインストーラが不在の場合はそもそもTESTPRINTは出せない
            if (StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>()
                .ListAllAsReadOnly()
                .Where(x => x.IsSuccess)
                .FirstOrDefault() == null)
            {
                // Without a successful driver installer, no test print is offered and nothing is
                // recorded.
                return false;
            }

            // 実行環境や管理者権限の条件に合わないときはTestPrintを出さない
            if (USetupViewModelSettings.CurrentOsMode != OsMode.Normal
                || USetupViewModelSettings.CurrentArc != CpuArchitecture.X86X64
                || USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth != true)
            {
                // All three must hold: normal OS mode, x86/x64 architecture, and a helper run with
                // admin rights. A null admin flag fails the check.
                return false;
            }

            // Only this rejection records a reason (UnavailableForNeedReboot); the earlier false
            // returns leave AvailableTestPrint untouched. The check also updates the reboot usage
            // info.
            if (IsNeedReboot())
            {
                AvailableTestPrint.UpdateByValue(TestPrintResult.UnavailableForNeedReboot);
                return false;
            }

            // XML情報に保持して当該部分を引っ張ってくる情報から当該部分を取得して出力させる
            var msetupInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                .ListAllAsReadOnly().FirstOrDefault()?.MSetupInfo;
            // The first step numbered "1000" decides the result: parameter "TYPE1" makes the test
            // print available; any other parameter stops the scan with false. If no such step
            // exists, the method also returns false.
            if (msetupInfo != null)
            {
                foreach (var testPrintItem in msetupInfo.StepList)
                {
                    if (testPrintItem.StepNumber != "1000")
                    {
                        continue;
                    }

                    if (testPrintItem.Parameter != "TYPE1")
                    {
                        break;
                    }

                    AvailableTestPrint.UpdateByValue(TestPrintResult.Available);
                    return true;
                }
            }

            return false;
        }
    }
}
