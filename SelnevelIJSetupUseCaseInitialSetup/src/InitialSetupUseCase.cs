/*
 * Runs the printer's initial setup flow for a UI layer: it downloads and parses a SmartGS content
 * package, queries the printer through a communication service, and passes SmartGS runtime state
 * on as bindable properties. The constructor takes four services from the supplied list,
 * subscribes to the SmartGS service's change events and captures the first stored printer. Shared
 * storage links the steps: ExecuteSmartGSDLProcess appends parsed content that StartSmartGS later
 * reads back. Methods that query the printer first reload the first stored printer into the
 * communication service. Ink, scene and status data reach listeners through PropertyChanged,
 * raised by the property setters and the two event handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;

namespace Selnevel.IJ.Setup.UseCase.InitialSetup
{
    /// <summary>
    /// Initial Setup Use Case
    /// </summary>
    public class InitialSetupUseCase : UseCaseBase, IInitialSetupUseCase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Member

        /// <summary>
        /// Assigned only in the constructor, each to whatever CreateAutoLogger returns for the
        /// service that ExtractService found by interface type.
        /// </summary>
        private readonly ISmartGSDLProcessService smartGSDLProcessService;
        private readonly ISmartGSService smartGSService;
        private readonly IPrinterCommunicationService printerCommunicationService;
        private readonly IWebManualService webManualService;

        /// <summary>
        /// Backing fields for the bindable properties below; they are written through those setters
        /// so that listeners are notified.
        /// </summary>
        private List<IInkStatusData> inkStatusDataInfoList;
        private List<IInkColorData> inkColorDataInfoList;
        private IScenesData sceneData;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceList">サービスリスト</param>
        public InitialSetupUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            // The "as" cast yields null when the extracted entry does not implement the requested
            // interface.
            this.smartGSDLProcessService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ISmartGSDLProcessService)) as ISmartGSDLProcessService);
            this.smartGSService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ISmartGSService)) as ISmartGSService);
            this.printerCommunicationService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IPrinterCommunicationService)) as IPrinterCommunicationService);
            this.webManualService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IWebManualService)) as IWebManualService);

            // Created empty before the handlers are attached, so the collection handler always has
            // a collection to clear and refill.
            this.SmartGsStatusInfo = new ObservableCollection<IParamSmartGsStatus>();
            // These subscriptions are made once and let the handlers below forward the service's
            // changes to this object's listeners.
            this.smartGSService.PropertyChanged += this.SmartGSService_PropertyChanged;
            this.smartGSService.ParamReciveFromPrinterInfoList.CollectionChanged += this.ParamReciveFromPrinterInfoList_CollectionChanged;

            // The use case is created when first asked for, after the printer has been chosen.
            this.TargetPrinter = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised through BindingHelper by the property setters and directly by both event
        /// handlers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Property

        #region SmartGs含み情報取得

        public ObservableCollection<IParamSmartGsStatus> SmartGsStatusInfo { get; }

        /// <summary>
        /// Read live from the service with no backing field; the UI learns of changes only because
        /// SmartGSService_PropertyChanged re-raises the service's IsConnectionError notification.
        /// </summary>
        public bool IsConnectionError => this.smartGSService.IsConnectionError;

        public IScenesData ScenesDataInfo
        {
            get { return sceneData; }
            set { BindingHelper.SetProperty(ref sceneData, value, PropertyChanged, this, nameof(ScenesDataInfo)); }
        }

        #endregion

        #region インク色表示情報取得

        public List<IInkColorData> InkColorDataInfo
        {
            get { return inkColorDataInfoList; }
            set { BindingHelper.SetProperty(ref inkColorDataInfoList, value, PropertyChanged, this, nameof(InkColorDataInfo)); }
        }

        #endregion

        #region インク残量取得

        public List<IInkStatusData> InkStatusDataInfo
        {
            get { return inkStatusDataInfoList; }
            set { BindingHelper.SetProperty(ref inkStatusDataInfoList, value, PropertyChanged, this, nameof(InkStatusDataInfo)); }
        }

        #endregion

        #region

        /// <summary>
        /// Set only in the constructor, so later changes to stored printers do not replace this
        /// object. IsNotifyDeviceError, GetPDR, IsDoSmartGS and GetDeviceServiceCapability change
        /// its properties in place.
        /// </summary>
        public IPrinter TargetPrinter { get; private set; }

        public Dictionary<string, uint> SmartGsDlFailDictionary
        {
            // Exposes the download service's dictionary itself, which ExecuteSmartGSDLProcess
            // empties at the start of each run.
            get { return this.smartGSDLProcessService.SmartGsDlFailDictionary; }
        }

        #endregion

        #endregion

        #region Public Method

        /// <summary>
        /// DLするタイプによってDLSrcDstMakeHandler及びGetApplicationUniqueInfoHandlerを判断し設定する
        /// </summary>
        /// <param name="dLSrcDstMakeHandler">DLSrcDstMake情報</param>
        /// <param name="getApplicationUniqueInfoHandler">Uniqe情報</param>
        public void Initialize(Core.ICoreHandlers.IDLSrcDstMakeHandler dLSrcDstMakeHandler, Core.ICoreHandlers.IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            // Both handlers are passed on unchanged; this use case keeps no reference to them.
            this.smartGSDLProcessService.Initialize(dLSrcDstMakeHandler, getApplicationUniqueInfoHandler);
        }

        /// <summary>
        /// SmartGsのNW-ReflectionをDLし、XML情報取得する
        /// </summary>
        /// <param name="langID">言語</param>
        /// <returns>処理動作結果<see cref="DownloadSetupResult"/>参照</returns>
        public DownloadSetupResult ExecuteSmartGSDLProcess(string langID)
        {
            // Emptied so that entries describe only this run; the null-conditional skips clearing
            // when the service has no dictionary.
            this.smartGSDLProcessService.SmartGsDlFailDictionary?.Clear();

            // SmartGSファイル格納解凍用ディレクトリ作成
            if (!this.smartGSDLProcessService.CreatSmartGSDLFolder())
            {
                // Every failing step maps to Failure, so callers cannot tell which stage failed.
                // Nothing is written to shared storage before the parse succeeds.
                return DownloadSetupResult.Failure;
            }

            // Filled by GetSrcDstForSmartGS; the printer's DeviceID and Pdr are passed as null
            // when no printer was stored at construction.
            string srcPath = null;
            string dstPath = null;
            // ファイル名取得
            if (!this.smartGSDLProcessService.GetSrcDstForSmartGS(out srcPath, out dstPath, TargetPrinter?.DeviceID, TargetPrinter?.Pdr))
            {
                return DownloadSetupResult.Failure;
            }

            // The first stored proxy entry, or null when none is stored, is passed on as it is.
            var proxyInfo = StorageFactory.GetSharedInstance<IProxyInfo>().ListAllAsReadOnly().FirstOrDefault();
            // SmartGSのNW-Reflectionを取得する
            if (!this.smartGSDLProcessService.ExecuteObtainFile(srcPath, dstPath, proxyInfo))
            {
                return DownloadSetupResult.Failure;
            }

            // SmartGSのNW-Reflection解凍
            var smartGsUnzipPath = this.smartGSDLProcessService.ExecuteSmartGSUnZip(dstPath);
            // The unzip step signals failure by returning null instead of a path.
            if (smartGsUnzipPath == null)
            {
                return DownloadSetupResult.Failure;
            }

            // SmartGSのNW-ReflectionのXML解析結果を一時保存
            var smartGsInfo = this.smartGSDLProcessService.SmartGSXMLParse(smartGsUnzipPath, langID);
            if (smartGsInfo == null)
            {
                return DownloadSetupResult.Failure;
            }
            // InitializeForSmartGS reads this storage back with LastOrDefault, so StartSmartGS
            // returns false until a download has reached this point.
            StorageFactory.GetSharedInstance<ISmartGSContentsXMLInfo>().Add(smartGsInfo);

            // DLファイル情報を保持する
            StorageFactory.GetSharedInstance<ISmartGSFilePathInfo>().Add(new SmartGSFilePathInfo(smartGsUnzipPath));
            // Both storages are appended on every successful run, so repeated downloads pile up
            // entries. InitializeForSmartGS takes the newest content entry.
            return DownloadSetupResult.Success;
        }

        /// <summary>
        /// 初期設定が済んでいるか取得する
        /// </summary>
        /// <returns>初期設定処理が済んでいるのか取得する</returns>
        public bool? IsPrinterInitialSetup()
        {
            // Null means no printer is stored, which lets callers tell that case apart from a
            // false answer from the printer.
            if (!this.InitializeForPrinterCommunicationService())
            {
                return null;
            }
            return this.printerCommunicationService.IsPrinterInitialSetup();
        }

        /// <summary>
        /// IVEC/直行NW通信失敗に伴う、プリンタが異常を発生しているか調査する
        /// </summary>
        /// <param name="isSkipNotifyError">Cassette Status Regular NotifyのSkipErrorとして扱うか</param>
        /// <returns>異常が発生していればtrue,発生していなければfalseを返す</returns>
        public bool IsNotifyDeviceError(bool isSkipNotifyError)
        {
            // Stays false both when no printer is stored and when the printer reports no error.
            var result = false;

            if (this.InitializeForPrinterCommunicationService())
            {
                Dictionary<string, string> replacementCurrentSupportCode;
                // The service also returns tag values that can replace the cached support code and
                // PDR.
                result = this.printerCommunicationService.IsNotifyDeviceError(isSkipNotifyError, TargetPrinter?.CurrentSupportCode, out replacementCurrentSupportCode);

                // Notifyにて返却値にCurrentSupportCodeが含まれていればプロパティ保持用に差し替える（S2<->S2D,HS<->HSD）
                string newCurrentSupportCode;
                string pdr;

                // The two values are replaced only as a pair. If the reply holds the support-code
                // tag but not the PDR tag, both cached values stay as they were, so the stored
                // code and PDR keep matching each other.
                if (replacementCurrentSupportCode.TryGetValue(CoreConstants.IvecTagCurrentSupportCode_Print, out newCurrentSupportCode)
                    && replacementCurrentSupportCode.TryGetValue(CoreConstants.IvecTagPDR, out pdr)
                    && TargetPrinter != null)
                {
                    TargetPrinter.CurrentSupportCode = newCurrentSupportCode;
                    TargetPrinter.Pdr = pdr;
                }
            }

            return result;
        }

        /// <summary>
        /// IVEC/CurrentSupportCodeを取得
        /// </summary>
        /// <returns>CurrentSupportCode</returns>
        public string GetCurrentSupportCode()
        {
            // Makes no device call; it returns the cached value, which IsNotifyDeviceError may
            // have replaced.
            return TargetPrinter?.CurrentSupportCode;
        }

        /// <summary>
        /// IVEC/PDRを取得
        /// </summary>
        /// <returns>PDR</returns>
        public string GetPDR()
        {
            // Queries the printer only when the cached PDR is null or empty; otherwise it returns
            // the cached value.
            this.SetPDRToTargetPrinter();
            return TargetPrinter?.Pdr;
        }

        /// <summary>
        /// WebManualを開く
        /// </summary>
        /// <param name="url">Url</param>
        public void OpenWebManual(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        /// <summary>
        /// SmartGSのUIボタン押下
        /// </summary>
        /// <param name="pritnerStatusName">SmartGsのボタンに含まれる比較用PritnerStatusName</param>
        /// <param name="currentSupportCode">SmartGsのボタンに含まれる比較用CurrentSupportCode</param>
        /// <param name="sendData">sendDeviceCommandのボタンに含まれるCommand Data</param>
        public void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData)
        {
            // Passes straight to the SmartGS service; no initialization check is made here.
            this.smartGSService.ButtonClick(pritnerStatusName, currentSupportCode, sendData);
        }

        /// <summary>
        /// SmartGSのUIボタン押下
        /// </summary>
        /// <param name="printerStatusName">SmartGsのボタンに含まれる比較用PritnerStatusName</param>
        /// <param name="currentSupportCode">SmartGsのボタンに含まれる比較用CurrentSupportCode</param>
        /// <param name="sendPropertyString">外部条件判定用文字列</param>
        public void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString)
        {
            // Also a pass-through, carrying the condition string that the SmartGS service
            // evaluates.
            this.smartGSService.SendProperty(printerStatusName, currentSupportCode, sendPropertyString);
        }

        /// <summary>
        /// SmartGS起動
        /// </summary>
        /// <returns>true:起動成功/false:起動失敗</returns>
        public bool StartSmartGS()
        {
            // Fails when no parsed content has been stored by ExecuteSmartGSDLProcess or when no
            // printer is stored. On success the ink lists have also just been refreshed for
            // binding.
            if (!this.InitializeForSmartGS())
            {
                return false;
            }
            return this.smartGSService.StartSmartGS();
        }

        /// <summary>
        /// SmartGS終了
        /// </summary>
        public void StopSmartGS()
        {
            // Unlike StartSmartGS, this calls the service with no storage checks.
            this.smartGSService.StopSmartGS();
        }

        /// <summary>
        /// SmartGSを起動するか確認する
        /// </summary>
        /// <returns>SmartGSを起動するか</returns>
        public bool IsDoSmartGS()
        {
            // The steps run in order: printer setup, then reading the services the device requires
            // before SmartGS, then the SmartGS service's decision on that map. Any false stops the
            // chain and leaves the PDR untouched.
            if (!this.InitializeForPrinterCommunicationService())
            {
                return false;
            }

            Dictionary<string, List<string>> servicesBeforeSmartGS;
            if (!printerCommunicationService.GetDeviceServiceBeforeSmartGS(out servicesBeforeSmartGS))
            {
                return false;
            }

            if (!this.smartGSService.IsDoSmartGS(servicesBeforeSmartGS))
            {
                return false;
            }

            // SmartGSが発行する外部条件判定用プロパティにてPDRを参照するため、外部条件判定用プロパティ送信前にPDRを取得しておく
            System.Threading.Thread.Sleep(100);
            // Runs only on the path that returns true, after a 100 ms pause.
            SetPDRToTargetPrinter();
            return true;
        }
        /// <summary>
        /// サブスクリプションの認証を行うか取得する
        /// </summary>
        /// <returns>サブスクリプションの認証を行うか</returns>
        public bool? IsNeedSubScriptionActivate()
        {
            // The "!= true" test treats a null (unknown) capability flag as unsupported. Null is
            // returned instead of false so callers can tell "not applicable" from "not needed".
            // GetDeviceServiceCapability is what sets these flags.
            if (TargetPrinter == null || TargetPrinter.IsSupportSubscription != true)
            {
                return null;
            }

            if (!this.InitializeForPrinterCommunicationService())
            {
                return null;
            }

            return this.printerCommunicationService.IsNeedSubScriptionActivate();
        }

        /// <summary>
        /// セミオートロムアップデートの設定処理を行うか取得する
        /// </summary>
        /// <returns>セミオートロムアップデートの設定処理を行うか</returns>
        public bool? IsNeedSettingAutoRomUpdate()
        {
            // Same gate as the subscription check, using the auto ROM update capability flag.
            if (TargetPrinter == null || TargetPrinter.IsSupportAutoRomUpdate != true)
            {
                return null;
            }

            if (!this.InitializeForPrinterCommunicationService())
            {
                return null;
            }

            return this.printerCommunicationService.IsNeedSettingAutoRomUpdate();
        }

        /// <summary>
        /// セミオートロムアップデートを設定する
        /// </summary>
        /// <param name="isEnable">セミオートロムアップデートを有効化するか</param>
        public void SetAutoRomUpdate(bool isEnable)
        {
            // With no stored printer the call returns silently, and the caller gets no signal that
            // nothing was sent.
            if (!this.InitializeForPrinterCommunicationService())
            {
                return;
            }

            this.printerCommunicationService.SetConfigurationAutoRomUpdate(isEnable);
        }

        /// <summary>
        /// FunctionSource定義ファイルのActionCodeからプリンタ機能のサポート状態を取得する
        /// </summary>
        /// <returns>サポート状態取得の成功/失敗</returns>
        public bool GetDeviceServiceCapability()
        {
            // Checks the printer captured at construction, while the next step checks storage;
            // both must be present.
            if (this.TargetPrinter == null)
            {
                return false;
            }

            if (!this.InitializeForPrinterCommunicationService())
            {
                return false;
            }

            Dictionary<string, bool> capabilities;
            // A flag is copied only when its tag is in the reply, and absent tags leave the
            // previous values. For example, a reply with only the subscription tag updates
            // IsSupportSubscription and still returns true.
            if (this.printerCommunicationService.GetDeviceServiceCapability(out capabilities))
            {
                bool isSupportServiceCapability;
                if (capabilities.TryGetValue(CoreConstants.IvecTagSubscriptionState, out isSupportServiceCapability))
                {
                    this.TargetPrinter.IsSupportSubscription = isSupportServiceCapability;
                }
                if (capabilities.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out isSupportServiceCapability))
                {
                    this.TargetPrinter.IsSupportAutoRomUpdate = isSupportServiceCapability;
                }
                if (capabilities.TryGetValue(CoreConstants.IvecTagPrinterSetup, out isSupportServiceCapability))
                {
                    this.TargetPrinter.IsSupportAppSmartGS = isSupportServiceCapability;
                }
                return true;
            }

            return false;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// IVEC通信サービスクラスの初期化をする
        /// </summary>
        /// <returns>初期化結果</returns>
        private bool InitializeForPrinterCommunicationService()
        {
            // Runs again on every call, so the service always targets the first printer currently
            // in storage, which is not necessarily TargetPrinter.
            this.printerCommunicationService.TargetPrinter = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly()
                .FirstOrDefault();

            if (printerCommunicationService.TargetPrinter == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// SmartGSサービスクラスの初期化をする
        /// </summary>
        /// <returns>初期化結果</returns>
        private bool InitializeForSmartGS()
        {
            // LastOrDefault picks the most recently appended parsed content, so the latest
            // successful download wins.
            this.smartGSService.ContentsXMLInfo = StorageFactory.GetSharedInstance<ISmartGSContentsXMLInfo>().ListAllAsReadOnly()
                .LastOrDefault();

            if (smartGSService.ContentsXMLInfo == null)
            {
                return false;
            }

            // Checked after the content, so a missing download fails first even when no printer is
            // stored either.
            this.smartGSService.SmartGSTargetPrinter = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().FirstOrDefault();

            if (this.smartGSService.SmartGSTargetPrinter == null)
            {
                return false;
            }


            // SmartGSサービスクラスのインク残量をUIでバインドするインスタンスへセットする
            InkColorDataInfo = this.smartGSService.ContentsXMLInfo.InkColor;
            // Set through the property setters so that bound ink views get PropertyChanged.
            InkStatusDataInfo = this.smartGSService.ContentsXMLInfo.InkStatus;
            return true;
        }

        /// <summary>
        /// TargetPrinterのPDRが存在しない場合に格納する
        /// </summary>
        private void SetPDRToTargetPrinter()
        {
            // The guard uses the printer captured at construction, not storage.
            if (TargetPrinter == null)
            {
                return;
            }

            // Short-circuit evaluation means storage is read and the printer queried only when no
            // PDR is cached yet.
            if (string.IsNullOrEmpty(TargetPrinter.Pdr) && InitializeForPrinterCommunicationService())
            {
                TargetPrinter.Pdr = printerCommunicationService.GetPDR();
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Notifications with a null sender are ignored.
        /// </summary>
        private void SmartGSService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The whole scene data is copied from the service whatever property changed; a change of
            // the connection is passed on.
            if (sender == null)
            {
                return;
            }

            // The scene data is re-read on every notification; the ScenesDataInfo setter raises
            // its own change event.
            ScenesDataInfo = this.smartGSService.ScenesDataInfo;
            // Only the connection-error notification is forwarded, under its original name,
            // matching the IsConnectionError property that reads through to the service.
            if (e.PropertyName == nameof(ISmartGSService.IsConnectionError))
            {
                PropertyChanged?.Invoke(this, e);
            }
        }

        private void ParamReciveFromPrinterInfoList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removals, replacements and resets are ignored, so SmartGsStatusInfo keeps its last
            // item when the source list shrinks.
            if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                return;
            }
            
            // Items that are not IParamSmartGsStatus are skipped without effect.
            foreach (var paramSmartGsInfo in e.NewItems)
            {
                var paramSmartGsStatus = paramSmartGsInfo as IParamSmartGsStatus;
                if (paramSmartGsStatus != null)
                {
                    // Clearing before each Add keeps at most one status. A batch that adds three
                    // statuses leaves only the third in the collection, after three notifications.
                    SmartGsStatusInfo.Clear();
                    SmartGsStatusInfo.Add(paramSmartGsStatus);
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(SmartGsStatusInfo)));
                }
            }
        }

        #endregion
    }
}
