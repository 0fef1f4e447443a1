/*
 * Wraps two injected use-case objects behind the USetup and MSetup preparation interfaces. Most
 * members forward to the MSetup use case through null-conditional calls, while setup-helper
 * launching, EP master setup execution and the reading of its result go through the preparation
 * use case. The constructor wraps both in LoggerFactory auto-loggers and subscribes to the
 * preparation use case's PropertyChanged, so its EP master setup processing flag is mirrored into
 * this object's own property and event. Outcomes of several steps are recorded in IUsageInfo
 * properties. EP master setup is started only after a JSON integration file is written, and its
 * reply file is later validated field by field and stored in shared storage in place of any
 * earlier entry.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.USetupUseCases
{
    /// <summary>
    /// USetup MyPreparation UseCase
    /// </summary>
    public sealed class USetupMyPreparationUseCase : USetupUseCaseBase, IUSetupMyPreparationUseCase, IMSetupMyPreparationUseCase
    {
        /// <summary>
        /// Preparation use case behind an auto-logger. The constructor, USetupTerminate and
        /// SaveSendInfoAgreeWithCheckRegistry dereference it without a null check, while the other
        /// members reach it through ?.
        /// </summary>
        private readonly IMyPreparationUseCase myPreparationUseCase;
        /// <summary>
        /// MSetup-side use case. Every call on it uses ?., so when it is null the void forwarders
        /// do nothing and the value-returning ones fall back to default(ViewProcessResult) or
        /// SendingInfoDetailsType.NoConfirm.
        /// </summary>
        private readonly IMSetupMyPreparationUseCase msUseCase;

        #region public Member

        /// <summary>
        /// NSPHExecutedResult
        /// </summary>
        public IUsageInfo NSPHExecutedResult { get; } = new UsageInfo(nameof(NSPHExecutedResult));

        #region （再評価：21.0社以降の改修時）タスク_870178： IJPLM_APP_UPDATED ログ出力内容変更

        /// <summary>
        /// IsSaveShareAgree
        /// </summary>
        public IUsageInfo IsSaveShareAgree { get; } = new UsageInfo(nameof(IsSaveShareAgree));

        #endregion

        #region （再評価：21.0社以降の改修時）タスク_1172565：USetup_DB_Vol08_設定ファイルイベントログ記録

        /// <summary>
        /// IsEPMasterSetupSuccess
        /// </summary>
        public IUsageInfo IsEPMasterSetupSuccess { get; } = new UsageInfo(nameof(IsEPMasterSetupSuccess));
        /// <summary>
        /// EPMasterSetupFail
        /// </summary>
        public IUsageInfo EPMasterSetupFail { get; } = new UsageInfo(nameof(EPMasterSetupFail));

        #endregion

        #region （再評価：21.0社以降の改修時）タスク_1184745：　機能拡張　EPMasterSetup

        #region "IsEPMasterSetupProcessing member
        /// <summary>
        /// Backing field written only through the property setter, so every change goes through
        /// BindingHelper.
        /// </summary>
        private bool isEPMasterSetupProcessing;

        /// <summary>
        /// IsEPMasterSetupProcessing 
        /// </summary>
        public bool IsEPMasterSetupProcessing
        {
            get
            {
                return this.isEPMasterSetupProcessing;
            }
            set
            {
                // The helper is handed this class's own USetupMyPreparationPropertyChanged event
                // and this object as sender, so UI code must listen on that event to see the
                // processing flag change.
                BindingHelper.SetProperty(ref this.isEPMasterSetupProcessing, value, this.USetupMyPreparationPropertyChanged, this, nameof(this.IsEPMasterSetupProcessing));
            }
        }
        #endregion
        #endregion
        #endregion

        #region USetupMyPreparationPropertyChanged
        /// <summary>
        ///  USetupMyPreparationPropertyChanged 
        /// </summary>
        public event PropertyChangedEventHandler USetupMyPreparationPropertyChanged;
        #endregion

        #region InstallESP
        /// <summary>
        /// InstallESP
        /// </summary>
        public ViewProcessResult InstallESP()
        {
            // With no MSetup use case this yields the enum's zero value, not a specific result
            // chosen here.
            return this.msUseCase?.InstallESP() ?? default(ViewProcessResult);
        }
        #endregion

        #region RegisterFirewallUnblock
        /// <summary>
        /// RegisterFirewallUnblock
        /// </summary>
        public void RegisterFirewallUnblock()
        {
            this.msUseCase?.RegisterFirewallUnblock();
        }
        #endregion

        #region ResetFirewallUnblock
        /// <summary>
        /// ResetFirewallUnblock
        /// </summary>
        public void ResetFirewallUnblock()
        {
            this.msUseCase?.ResetFirewallUnblock();
        }
        #endregion

        #region SaveEULAVersion
        /// <summary>
        /// SaveEULAVersion
        /// </summary>
        /// <param name="path">path</param>
        public void SaveEULAVersion(string path)
        {
            this.msUseCase?.SaveEULAVersion(path);
        }
        #endregion

        #region USetupMyPreparationUseCase
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="useCase">將用到的Usecase 變數型態為object 主要目的是滿足unit test的需求</param>
        /// <param name="baseMsUseCase">BaseMsUseCase</param>
        public USetupMyPreparationUseCase(object useCase, object baseMsUseCase) : base(useCase, baseMsUseCase)
        {
            // UseCase and BaseMsUseCase come from the base constructor as plain objects. The
            // as-cast turns an object of another type into null instead of throwing.
            this.myPreparationUseCase = LoggerFactory.CreateAutoLogger<IMyPreparationUseCase>(this.UseCase as IMyPreparationUseCase);
            this.msUseCase =
                    LoggerFactory.CreateAutoLogger<IMSetupMyPreparationUseCase>(this.BaseMsUseCase as IMSetupMyPreparationUseCase);

            // This subscription is the only path by which IsEPMasterSetupProcessing follows the
            // inner use case's state.
            this.myPreparationUseCase.PropertyChanged += this.MyPreparationUseCase_PropertyChanged;
        }

        #region MyPreparationUseCase_PropertyChanged
        private void MyPreparationUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications from senders that are not an IMyPreparationUseCase are ignored. The
            // pattern variable gives typed access to read the current flag.
            if (sender is IMyPreparationUseCase useCase)
            {
                switch (e.PropertyName)
                {
                    #region タスク_1184745：　機能拡張　EPMasterSetup
                    // Matched as a string literal, so it must equal the inner use case's property
                    // name exactly for mirroring to happen.
                    case "IsEPMasterSetupProcessing":
                        // Assigning through the property raises this object's own change event,
                        // not just the field update.
                        this.IsEPMasterSetupProcessing = useCase.IsEPMasterSetupProcessing;
                        break;
                    #endregion

                    // All other property changes of the inner use case are dropped.
                    default: break;
                }
            }
        }
        #endregion
        #endregion

        #region LaunchSetupHelper
        /// <summary>
        /// LaunchSetupHelper
        /// </summary>
        public ViewProcessResult LaunchSetupHelper()
        {
            #region　タスク_766126：エラー画面数の訂正
            // Nullable result: null when the preparation use case is missing, otherwise the launch
            // outcome.
            var nsphResult = this.myPreparationUseCase?.LaunchSetupHelper();
            // Stores a lambda rather than a value. Each later invocation looks up the first shared
            // IAppExecuteInfo with the setup helper's AppID and yields true only when that entry
            // is an INSPHExecuteInfo with IsRunAs set; no match or another type gives false.
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult =
                () => StorageFactory.GetSharedInstance<IAppExecuteInfo>().ListAllAsReadOnly().FirstOrDefault(
                          i => i.AppID == CoreConstants.SetupHelperAppID) is INSPHExecuteInfo info && info.IsRunAs;
            // The raw nullable result is recorded before it is reduced to Passed or Failed.
            NSPHExecutedResult.UpdateByValue(nsphResult);
            // Only an explicit true passes; both false and null (no use case) map to Failed.
            if (nsphResult != true)
            {
                return ViewProcessResult.Failed;
            }
            else
            {
                return ViewProcessResult.Passed;
            }
            #endregion
        }
        #endregion

        #region タスク_1191458：EPMasterSetup_071_スクラム検討事項4A-2(2個目)

        #region LaunchSetupHelperForEPMSetup
        /// <summary>
        /// LaunchSetupHelperForEPMSetup
        /// </summary>
        public ViewProcessResult LaunchSetupHelperForEPMSetup()
        {
            #region タスク_1192213（T20 テスト失敗）　EPMasterSetup_071

            // Same launch as LaunchSetupHelper but with no NSPHExecutedResult update. Null is
            // folded into false, so a missing use case gives Failed.
            ViewProcessResult nsphResult = (this.myPreparationUseCase?.LaunchSetupHelper() ?? false) ? ViewProcessResult.Passed : ViewProcessResult.Failed;
            // Installs the same deferred admin-rights check as LaunchSetupHelper, so either launch
            // path leaves it set.
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult =
                () => StorageFactory.GetSharedInstance<IAppExecuteInfo>().ListAllAsReadOnly().FirstOrDefault(
                          i => i.AppID == CoreConstants.SetupHelperAppID) is INSPHExecuteInfo info && info.IsRunAs;

            // The result was computed before the lambda assignment, so that assignment cannot
            // change it.
            return nsphResult;
            #endregion
        }
        #endregion

        #region USetupTerminate
        /// <summary>
        /// USetupTerminate
        /// </summary>
        public override void USetupTerminate()
        {
            // Base termination runs first, and the setup helper is closed afterwards.
            base.USetupTerminate();

            #region タスク_1192213（T20 テスト失敗）　EPMasterSetup_071
            // No null check here, unlike the ?. calls in the launch methods.
            this.myPreparationUseCase.CloseSetupHelper();
            #endregion

        }
        #endregion
        #endregion

        #region GetShowSendingInformationDetailsType
        /// <summary>
        /// GetShowSendingInformationDetailsType 
        /// </summary>
        public SendingInfoDetailsType GetShowSendingInformationDetailsType()
        {
            // Falls back to NoConfirm when there is no MSetup use case.
            return this.msUseCase?.GetShowSendingInformationDetailsType() ?? SendingInfoDetailsType.NoConfirm;
        }
        #endregion

        #region SaveSendingInformationAgreement
        /// <summary>
        /// SaveSendingInformationAgreement
        /// </summary>
        /// <param name="isAgreeService">isAgreeService</param>
        /// <param name="isAgreeAnalysis">isAgreeAnalysis</param>
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            this.msUseCase?.SaveSendingInformationAgreement(isAgreeService, isAgreeAnalysis);
        }
        #endregion

        #region (再評価：21.0社以降の改修時）　機能拡張：Send　Infomation調整

        #region SaveAskAgeResultForSendingInformation
        /// <summary>
        /// SaveAskAgeResultForSendingInformation 
        /// </summary>
        public void SaveAskAgeResultForSendingInformation(bool isAgree)
        {
            this.msUseCase?.SaveAskAgeResultForSendingInformation(isAgree);
        }
        #endregion

        #endregion

        #region タスク_1120654：プライバシーポリシー/Web取扱説明書のURL表示/遷移
        /// <summary>
        /// OpenWebViaBrowser 
        /// </summary>
        public void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType)
        {
            this.msUseCase?.OpenWebViaBrowser(webManualType);
        }
        #endregion

        #region タスク_1170365：プリンタ登録用EXE_UESTUPの処理変更（エラー画面からのプリンタ検索廃止に伴う処理変更）
        /// <summary>
        /// InstallESPAndSaveSendInfo 
        /// </summary>
        public void InstallESPAndSaveSendInfo()
        {
            // The ViewProcessResult is discarded, so the agreement step and the event below run
            // whether or not the install passed.
            this.InstallESP();
            // Runs after the install attempt; it may or may not write the agreement, and records
            // which in IsSaveShareAgree.
            this.SaveSendInfoAgreeWithCheckRegistry();

            #region タスク_1181787（XT26 STG評価）　USetup_ログ_034
            // Sent after both steps regardless of their outcome.
            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_setup_share_agreement);
            #endregion
        }
        /// <summary>
        /// SaveSendInfoAgreeWithCheckRegistry  
        /// </summary>
        private void SaveSendInfoAgreeWithCheckRegistry()
        {
            // An agreement the preparation use case already reports as present is not written
            // again; only "NotSave" is recorded.
            if (this.myPreparationUseCase.IsExistSendInfoAgree())
            {
                // Recorded before the early return so the usage info reflects this skipped path.
                this.IsSaveShareAgree.UpdateByValue("NotSave");
                return;
            }
            // レジストリに保存されている値を取得
            var sendDataInfo = StorageFactory.GetSharedInstance<ISendDataInfo>()?.ListAllAsReadOnly()?.LastOrDefault();
            // The ?. chain and LastOrDefault make this null when the storage instance, its list or
            // the list's contents are missing. Any of these cases ends without writing.
            if (sendDataInfo == null)
            {
                // Same "NotSave" marker as the already-agreed path, so the two skip reasons are
                // not told apart here.
                this.IsSaveShareAgree.UpdateByValue("NotSave");
                return;
            }

            // Reached only when no agreement exists yet and a stored send-data entry is present.
            // That entry is only tested for existence; its values are not passed on.
            this.myPreparationUseCase.SetRegistrySendInfoAgree();
            // "Save" is recorded only on this path, after the write call returns.
            this.IsSaveShareAgree.UpdateByValue("Save");
            return;
        }
        #endregion

        #region タスク_1184745：　機能拡張　EPMasterSetup

        #region ExecuteEPMasterSetup
        /// <summary>
        /// ExecuteEPMasterSetup  
        /// </summary>
        public ViewProcessResult ExecuteEPMasterSetup()
        {
            #region  タスク_1191353：　機能拡張　EPMasterSetup_067
            // The integration file must be written first. If writing fails, EP master setup is
            // never started.
            if (!CreateIntegrationFileForEPMasterSetup())
            {
                // A failed file write gives the same Failed result as a failed setup run, so
                // callers cannot tell them apart.
                return ViewProcessResult.Failed;
            }
            else
            {
                // ?? binds tighter than ?:, so this reads as (result ?? false) ? Passed : Failed.
                // A null use case therefore gives Failed.
                return this.myPreparationUseCase?.ExecuteEPMasterSetup() ?? false ? ViewProcessResult.Passed : ViewProcessResult.Failed;
            }
            #endregion
        }

        #region CreateIntegrationFileForEPMasterSetup

        /// <summary>
        /// CreateIntegrationFileForEPMasterSetup
        /// </summary>
        private static bool CreateIntegrationFileForEPMasterSetup()
        {
            // Any exception from storage access, parsing or writing is turned into false rather
            // than propagated.
            try
            {
                // Storageから取得するPrinterはDebug用（GetPrinterの仕様変更に合わせて仮で実装）
                var prtInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
                // Without a stored printer no file is written and the step fails.
                if (prtInfo == null)
                {
                    return false;
                }

                // Locale comes from settings and the device ID from the first stored printer; the
                // remaining fields are filled below.
                var createData = new IntegrationDataFromUSetupToEPMasterSetup() { USERLOCALE = USetupAppModelSettings.UserLocale, DEVICEID = prtInfo.DeviceID };

                // LANGID is assigned only when ExeLangID parses as an int. A non-numeric or empty
                // setting leaves LANGID at its default.
                if (int.TryParse(Common.AppModel.Properties.CommonAppModelSettings.ExeLangID, out int langIDInt))
                {
                    createData.LANGID = langIDInt;
                }

                // シリアル番号が取得できない場合は下5桁取得
                if (!string.IsNullOrEmpty(prtInfo.SerialNumber))
                {
                    // The full serial number is preferred when it is non-empty.
                    createData.SERIAL = prtInfo.SerialNumber;
                }
                else if (!string.IsNullOrEmpty(prtInfo.Last5ofSerial))
                {
                    // Falls back to the last-five value only when the full serial is null or
                    // empty.
                    createData.SERIAL = prtInfo.Last5ofSerial;
                }
                else
                {
                    // With neither serial available the file is not written and the step fails.
                    return false;
                }

                var sendDataInfo = StorageFactory.GetSharedInstance<ISendDataInfo>()?.ListAllAsReadOnly()?.LastOrDefault();

                // Defaults to false when no send-data entry is stored.
                createData.ANALYSISAGREE = sendDataInfo?.IsAgreeAnalysis ?? false;

                // Only the most recent search entry is used.
                var searchedInfo = StorageFactory.GetSharedInstanceAsReadOnly<IMSetupIPSearchInfo>().ListAllAsReadOnly().LastOrDefault();
                if (searchedInfo == null)
                {
                    // With no search entry both search fields are written as empty strings.
                    createData.SEARCHEDIP = string.Empty;
                    createData.SEARCHEDIPTYPE = string.Empty;
                }
                else
                {
                    // The address is copied as stored.
                    createData.SEARCHEDIP = searchedInfo.Address;
                    // If the search type has no entry in the dictionary, SEARCHEDIPTYPE is left
                    // unassigned and keeps whatever default the data object has.
                    if (USetupAppModelDictionaries.IPTypeForLaunchEPMasterSetupDictionary.TryGetValue(searchedInfo.IpSearchType, out string extensionValueForEPMasterSetup))
                    {
                        createData.SEARCHEDIPTYPE = extensionValueForEPMasterSetup;
                    }
                }

                // The path is LocalStateFolder/IntegrationFolderName/USToEPMFileName, and
                // WriteJson's return value becomes this method's result.
                return GeneralPurposeOperator.WriteJson(
                    Path.Combine(USetupAppModelConstants.LocalStateFolder,
                        USetupAppModelSettings.IntegrationFolderName,
                        USetupAppModelConstants.USToEPMFileName),
                    createData);
            }
            catch (Exception)
            {
                // The exception is swallowed; the caller only sees Failed.
                return false;
            }
        }
        #endregion

        #endregion

        #region IsSupportEPMasterSetup
        /// <summary>
        /// IsSupportEPMasterSetup
        /// </summary>
        public bool IsSupportEPMasterSetup()
        {
            #region タスク_1192213（T20 テスト失敗）　EPMasterSetup_071

            // Arcが「x86/x64」かつOSが「Normal」（Sモードでない）の場合のみtrue
            if (USetupViewModelSettings.CurrentArc == CpuArchitecture.X86X64 &&
                USetupViewModelSettings.CurrentOsMode == OsMode.Normal)
                return true;

            // Any other architecture, or any OS mode other than Normal, is treated as unsupported.
            return false;

            #endregion
        }
        #endregion

        #region GetIntegrationDataFromEPMasterSetup
        /// <summary>
        /// GetIntegrationDataFromEPMasterSetup  
        /// </summary>
        public void GetIntegrationDataFromEPMasterSetup()
        {
            #region  タスク_1192956:　機能拡張　EPMasterSetup_072

               // タスク_1192956 V8のIntegrationFileと構成を合わせるためNisSettings側でファイル移動を行っているため
               // ファイルパス特定に必要な以下はUSSettingsに残存させておく
               //   USetupAppModelSettings.SharedFolder
               //   USetupAppModelSettings.IntegrationFolderName
               //   USetupAppModelConstants.EPMToUSFileName

            var filePath = Path.Combine(
                USetupAppModelConstants.LocalStateFolder,
                USetupAppModelSettings.IntegrationFolderName,
                USetupAppModelConstants.EPMToUSFileName);

            // Reads the reply file from the same integration folder that the request file is
            // written to; ApplicationFolder is passed alongside it. The data is used only when the
            // call returns true.
            if (GeneralPurposeOperator.ReadJsonWithCopy(
                filePath,USetupAppModelConstants.ApplicationFolder ,
                 out IntegrationDataFromEPMasterSetupToUSetup readFileData))
            {
                // Validation and storage happen only for a successfully read file.
                CheckAndSaveStorageIntegrationDataFromEPM(readFileData);
            }
            else
            {
                // On a failed read, storage is left unchanged, so any earlier stored result
                // remains.
                CrossModelHandler.TraceLog("Integration File from EPMasterSetup Read Failed");
            }

           // PackageIDを使用して取得した場合はEPMasterSetupおよびUSetupで保持しているIntegrationFileを削除する
            if (USetupAppModelConstants.HasPackageID && File.Exists(filePath))
            {
                // Deletion happens only when HasPackageID is set and the file exists, whether or
                // not the read succeeded.
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception e)
                {
                    // Delete errors are only logged, so this method does not throw on a failed
                    // deletion.
                    CrossModelHandler.TraceLog(e.Message);
                }
            }
            #endregion
        }
        #endregion

        #region CheckAndSaveStorageIntegrationDataFromEPM
        /// <summary>
        /// CheckAndSaveStorageIntegrationDataFromEPM 
        /// </summary>
        private void CheckAndSaveStorageIntegrationDataFromEPM(IntegrationDataFromEPMasterSetupToUSetup readFileData)
        {
            #region タスク_1193356：（33.0）不足のログの取得（EPMasterSetup 成功/失敗情報）
            #region タスク_1192956:　機能拡張　EPMasterSetup_072
                // 初期化
            var epmsResult = new IntegrationDataFromEPMasterSetupToUSetup()
            {
                RESULT = USetupAppModelConstants.EPMPARAM_SETUPRESULT_VALUE_FAIL,
                FAILDETAIL = USetupAppModelConstants.EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL,
                RESTART = 0,
                PRTNAME = string.Empty,
                SERIAL = string.Empty,
                USB = 0,
                PRTICONNAME = string.Empty,
                TESTPRINT = false
            };

            // EPMasterSetupの実行結果が定義済みのものであれば保存　以外（不正値、nullなど）であれば初期化した'FAIL'のまま次処理
            if (USetupAppModelConstants.EPMasterSetupResultLists.Contains(readFileData.RESULT))
            {
                // The result is copied only when it is in the defined list. A listed value that is
                // neither SUCCESS nor FAIL is stored, but FAILDETAIL stays SETUP_FAIL and no usage
                // info or event is updated.
                epmsResult.RESULT = readFileData.RESULT;
                CrossModelHandler.TraceLog($"set RESULT from EPMS: {epmsResult.RESULT}");
                
                // Success clears FAILDETAIL, marks success and sends the success event.
                if (readFileData.RESULT == USetupAppModelConstants.EPMPARAM_SETUPRESULT_VALUE_SUCCESS)
                {
                    #region タスク_1193120：（33.0）審査指摘事項　再対応
                    // EPMasterSetupの実行結果が「SUCCESS」の場合は'FAILDETAIL'は空
                    epmsResult.FAILDETAIL = string.Empty;

                    #region タスク_1172565：USetup_DB_Vol08_設定ファイルイベントログ記録
                    // Set only on this branch; an unknown result leaves the flag untouched.
                    IsEPMasterSetupSuccess.UpdateByValue(true);
                    #endregion

                    #region （再評価：21.0社以降の改修時）タスク_1181748：　USetup_DB_Vol10_GAログ出力
                    // The success event is sent only for a SUCCESS result.
                    CrossModelHandler.CollectAndSendGaEvent(MSetup.WPF.ViewModel.Properties.ViewModelConstants.Eventname_setupsuccess);
                    #endregion

                    #endregion
                }
                else if (readFileData.RESULT == USetupAppModelConstants.EPMPARAM_SETUPRESULT_VALUE_FAIL)
                {
                    #region 「FAIL」の場合は'FAILDETAIL'も定義済みかによって保存する（「FAIL」の場合は'FAILDETAIL'が定義済み以外の場合は「SETUP_FAIL」とみなす）
                    // An unknown, null or empty FAILDETAIL under FAIL falls to the else branch and
                    // becomes SETUP_FAIL.
                    if (USetupAppModelConstants.EPMasterSetupFailDetailLists.Contains(readFileData.FAILDETAIL))
                    {
                        // EPMasterSetupの実行結果が「FAIL」かつ'FAILDETAIL'が定義済みのものであれば保存　以外（不正値、nullなど）であれば初期化した'SETUP_FAIL'のまま次処理
                        epmsResult.FAILDETAIL = readFileData.FAILDETAIL;
                        CrossModelHandler.TraceLog($"set FAILDETAIL from EPMS: {epmsResult.FAILDETAIL}");
                    }
                    else
                    {
                        // Reassigns the same value set by the initializer, so the outcome matches
                        // leaving it alone.
                        epmsResult.FAILDETAIL = USetupAppModelConstants.EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL;
                        CrossModelHandler.TraceLog("set FAILDETAIL from EPMS is default");
                    }
                    #endregion 定義済みのものであれば保存　以外（不正値、nullなど）であれば初期化した'SETUP_FAIL'のまま次処理
                    #region タスク_1172565：USetup_DB_Vol08_設定ファイルイベントログ記録
                    // Both usage infos are updated only for FAIL, using the already validated
                    // detail.
                    EPMasterSetupFail.UpdateByValue(epmsResult.FAILDETAIL);
                    // Paired with the detail above, so a FAIL result always records false here.
                    IsEPMasterSetupSuccess.UpdateByValue(false);
                    #endregion

                    #region タスク_120659：USetup_MIS-2_22
                    //　20.0以降_USetup_0052
                    CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_epmastersetup_fail);
                    #endregion
                }
            }
            else
            {
                // An unlisted or null RESULT keeps FAIL/SETUP_FAIL but sends no event and updates
                // no usage info.
                CrossModelHandler.TraceLog("set RESULT from EPMS is default");
            }

            // EPMasterSetupの再起動方法のチェック（指示がなければ再起動を要求）
            if (readFileData.RESTART == 0 || readFileData.RESTART == 1)
            {
                // Only 0 or 1 is accepted. For example, RESTART = 2 from the file leaves the
                // stored value at the initial 0.
                epmsResult.RESTART = readFileData.RESTART;
                // Logged only when the file's value was accepted.
                CrossModelHandler.TraceLog($"set RESTART from EPMS: {epmsResult.RESTART}");
            }
            else
            {
                // The initial 0 is kept in this case.
                CrossModelHandler.TraceLog("set RESTART from EPMS is default");
            }

            // EPMasterSetupのプリンタ名をチェック（指示がなければプリンタ名末尾は自動的に"_USSC"からEPMasterSetupで決定する）
            if (!string.IsNullOrEmpty(readFileData.PRTNAME))
            {
                // A null or empty name keeps the empty-string default.
                epmsResult.PRTNAME = readFileData.PRTNAME;
                // Logged only when the file supplied a non-empty name.
                CrossModelHandler.TraceLog($"set PRTNAME from EPMS: {epmsResult.PRTNAME}");
            }
            else
            {
                // Leaves PRTNAME empty.
                CrossModelHandler.TraceLog("set PRTNAME from EPMS is default");
            }

            // EPMasterSetupのシリアル番号のチェック
            if (!string.IsNullOrEmpty(readFileData.SERIAL))
            {
                // An empty SERIAL keeps the empty-string default instead of the file's value.
                epmsResult.SERIAL = readFileData.SERIAL;
                // Logged only when the file supplied a non-empty serial.
                CrossModelHandler.TraceLog($"set SERIAL from EPMS: {epmsResult.SERIAL}");
            }
            else
            {
                // Leaves SERIAL empty.
                CrossModelHandler.TraceLog("set SERIAL from EPMS is default");
            }

            // EPMasterSetupのUSBチェック（「0（USBをEPMasterSetupのポートリストに表示させない）」または「1（USBをEPMasterSetupのポートリストに表示させる）」の指示があれば値を更新）
            if (readFileData.USB == 0 || readFileData.USB == 1)
            {
                // Values other than 0 or 1 (for example 5) leave USB at 0.
                epmsResult.USB = readFileData.USB;
                // Logged only when the file's value was accepted.
                CrossModelHandler.TraceLog($"set USB from EPMS: {epmsResult.USB}");
            }
            else
            {
                // Leaves USB at 0.
                CrossModelHandler.TraceLog("set USB from EPMS is default");
            }

            // EPMasterSetupのプリンタ検索アイコンで指定されたプリンタ名チェック（指示がなければアイコンのデフォルト名をEPMasterSetupで決定する）
            if (!string.IsNullOrEmpty(readFileData.PRTICONNAME))
            {
                // An empty icon name keeps the empty-string default.
                epmsResult.PRTICONNAME = readFileData.PRTICONNAME;
                // Logged only when the file supplied a non-empty icon name.
                CrossModelHandler.TraceLog($"set PRTICONNAME from EPMS: {epmsResult.PRTICONNAME}");
            }
            else
            {
                // Leaves PRTICONNAME empty.
                CrossModelHandler.TraceLog("set PRTICONNAME from EPMS is default");
            }

            // EPMasterSetupのテストページ印刷チェック（「0（テストページを印刷させない）」または「1（テストページを印刷させる）」の指示があれば値を更新）
            // ※'bool'のため 0（false）または1（true）のみ受け付ける
            epmsResult.TESTPRINT = readFileData.TESTPRINT;
            // TESTPRINT is copied without validation, unlike the other fields.
            CrossModelHandler.TraceLog($"set TESTPRINT from EPMS: {epmsResult.TESTPRINT}");
            #endregion

            // Storageに既に値が存在する可能性があるので削除してから値を保存 削除済の場合はAddが行われ変数epmsResultの値が保存される（epmsResultに不備があれば初期値のまま）
            StorageFactory.GetSharedInstance<IIntegartionDataFromEPMasterSetupToUSetup>().RemoveAll();
            // The preceding RemoveAll keeps an earlier result from remaining alongside this one,
            // so readers see only the values validated above.
            StorageFactory.GetSharedInstance<IIntegartionDataFromEPMasterSetupToUSetup>().Add(epmsResult);
            #endregion
        }
        #endregion

        #endregion
    }
}
