using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.UseCase.OnlineProcess
{
    /// <summary>
    /// Download Information Handler
    /// </summary>
    public class OnlineProcessUseCase : UseCaseBase, IOnlineProcessUseCase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Common Reusable Area of Download Information
        /// </summary>
        /// <remarks>
        /// Download Information applicable to all models
        /// </remarks>
        public static readonly IReuseDLInfo CommonReuseDLInfo = new ReuseDLInfo();

        /// <summary>
        /// Individual Reusable Area of Download Information
        /// </summary>
        /// <remarks>
        /// Download Information for each model
        /// </remarks>
        public static readonly Dictionary<string, IReuseDLInfo> ModelReuseDLInfo = new Dictionary<string, IReuseDLInfo>();

        /// <summary>
        /// Latest XML Processing Services
        /// </summary>
        private readonly ILatestProcessService latestProcessService;

        /// <summary>
        /// Services that execute processing of Application software
        /// </summary>
        private readonly IApplicationDLProcessService applicationDLProcessService;

        /// <summary>
        /// Count synchronization object
        /// </summary>
        private readonly object countSyncObject = new object();

        /// <summary>
        /// Download synchronization object
        /// </summary>
        private readonly object downloadSyncObject = new object();

        /// <summary>
        /// Object of cancel synchronization
        /// </summary>
        private readonly object cancelSyncObject = new object();

        /// <summary>
        /// Proxy Server Connection Information
        /// </summary>
        private IProxyInfo proxyInfo = new ProxyInfo();

        /// <summary>
        /// Whether the download is first download (whether to download the product firmware when the product model advances is selected)
        /// </summary>
        private bool isFirstDownload;

        /// <summary>
        /// Download Start Time
        /// </summary>
        private DateTime dlStartTime;

        /// <summary>
        /// Set TokenSource of the Cancel Process
        /// </summary>
        private CancellationTokenSource cts;

        /// <summary>
        /// Whether If Canceled
        /// </summary>
        private bool isCanceled;

        /// <summary>
        /// Whether If it is processing
        /// </summary>
        private bool isProcessing;

        /// <summary>
        /// Dispose flag
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Download file size already downloaded
        /// </summary>
        private ulong alreadyDownloadedSize;

        /// <summary>
        /// Size of the download file
        /// </summary>
        private ulong dlTotalFilesSize;

        /// <summary>
        /// Total number of downloads
        /// </summary>
        private int totalDLProcessCount;

        /// <summary>
        /// Total number of download process
        /// </summary>
        private int totalProcessCount;

        /// <summary>
        /// Current count of download process
        /// </summary>
        private int currentProcessCount;

        #region UsageLog

        /// <summary>
        /// UsageLog IsNeedProxyAuth
        /// </summary>
        public UsageInfo IsNeedProxyAuth { get; } = new UsageInfo("IsNeedProxyAuth");

        /// <summary>
        /// UsageLog CommonProductsTotalDLTime
        /// </summary>
        public UsageInfo CommonProductsTotalDLTime { get; } = new UsageInfo("CommonProductsTotalDLTime");

        /// <summary>
        /// UsageLog CommonProductsTotalDLSize
        /// </summary>
        public UsageInfo CommonProductsTotalDLSize { get; } = new UsageInfo("CommonProductsTotalDLSize");

        /// <summary>
        /// UsageLog EPMasterSetupTotalDLTime
        /// </summary>
        public UsageInfo EPMasterSetupTotalDLTime { get; } = new UsageInfo("EPMasterSetupTotalDLTime");

        /// <summary>
        /// UsageLog EPMasterSetupTotalDLSize
        /// </summary>
        public UsageInfo EPMasterSetupTotalDLSize { get; } = new UsageInfo("EPMasterSetupTotalDLSize");

        #endregion

        /// <summary>
        /// Download Information Handler Constructor
        /// </summary>
        /// <param name="serviceList"> Service list </param>
        public OnlineProcessUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            // Set the Get the Latest XML Processing Services
            this.latestProcessService = LoggerFactory.CreateAutoLogger<ILatestProcessService>(this.ExtractService(typeof(ILatestProcessService)) as ILatestProcessService);

            // Set the Services that execute processing of Application software
            this.applicationDLProcessService = LoggerFactory.CreateAutoLogger<IApplicationDLProcessService>(this.ExtractService(typeof(IApplicationDLProcessService)) as IApplicationDLProcessService);
            ((INotifyPropertyChanged)this.applicationDLProcessService).PropertyChanged += this.Service_PropertyChanged;
        }

        /// <summary>
        /// The PropertyChanged Event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the total process count.
        /// </summary>
        public int TotalProcessCount
        {
            get => this.totalProcessCount;
            set => BindingHelper.SetProperty(ref this.totalProcessCount, value, this.PropertyChanged, this, nameof(this.TotalProcessCount));
        }

        /// <summary>
        /// Gets or sets the current process count.
        /// </summary>
        public int CurrentProcessCount
        {
            get => this.currentProcessCount;
            set => BindingHelper.SetProperty(ref this.currentProcessCount, value, this.PropertyChanged, this, nameof(this.CurrentProcessCount));
        }

        /// <summary>
        /// Setting about process
        /// </summary>
        public bool IsProcessing
        {
            get => this.isProcessing;
            set => BindingHelper.SetProperty(ref this.isProcessing, value, this.PropertyChanged, this, nameof(this.IsProcessing));
        }

        /// <summary>
        /// Setting about Cancel process
        /// </summary>
        public bool IsCanceled
        {
            get => this.isCanceled;
            set => BindingHelper.SetProperty(ref this.isCanceled, value, this.PropertyChanged, this, nameof(this.IsCanceled));
        }

        /// <summary>
        /// Gets or sets the Download file size already downloaded
        /// </summary>
        public ulong AlreadyDownloadSize
        {
            get => this.alreadyDownloadedSize;
            set => BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this, nameof(this.AlreadyDownloadSize));
        }

        /// <summary>
        /// Gets or sets the Size of the download files
        /// </summary>
        public ulong DlTotalFilesSize
        {
            get => this.dlTotalFilesSize;
            set => BindingHelper.SetProperty(ref this.dlTotalFilesSize, value, this.PropertyChanged, this, nameof(this.DlTotalFilesSize));
        }

        /// <summary>
        /// Gets the download fail collection of the products firmware
        /// </summary>
        public Dictionary<string, uint> LatestDlFailDictionary => this.latestProcessService.LatestDlFailDictionary;

        /// <summary>
        /// Gets the download fail collection of the Application
        /// </summary>
        public Dictionary<string, uint> AppDlFailDictionary => this.applicationDLProcessService.AppDlFailDictionary;

        /// <summary>
        /// Initialization of services that handle online process
        /// </summary>
        /// <param name="xMLCheckHandler"> Instance of handler that validates include xml file </param>
        /// <param name="dLSrcDstMakeHandler"> Instance of handler that creates download info </param>
        /// <param name="getApplicationUniqueInfoHandler"> Instance of handler that gets application unique information </param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.latestProcessService.Initialize(xMLCheckHandler, dLSrcDstMakeHandler, getApplicationUniqueInfoHandler, ref this.PropertyChanged);
            this.applicationDLProcessService.Initialize(xMLCheckHandler, dLSrcDstMakeHandler, getApplicationUniqueInfoHandler, ref this.PropertyChanged);
        }

        /// <summary>
        /// To cancel current online [operation process]
        /// </summary>
        public void CancelProcess()
        {
            lock (this.cancelSyncObject)
            {
                // A cancel while nothing runs is ignored, so it cannot carry over into the next
                // run.
                if (!this.IsProcessing)
                {
                    return;
                }

                this.IsCanceled = true;

                // Cancel Notification
                this.cts?.Cancel();
            }
        }

        /// <summary>
        /// It executes until the download and parse of the firmware XML file of models to be advanced
        /// </summary>
        /// <param name="deviceID">Selected Model DeviceID</param>
        /// <returns>Result</returns>
        public DownloadSetupResult ExecuteOnlyModelLatestDLAndParse(string deviceID)
        {
            // All Execute methods share this lock, so only one runs at a time, and fail lists,
            // counts and reuse data are never touched by two runs at once.
            lock (this.downloadSyncObject)
            {
                try
                {
                    this.IsProcessing = true;

                    //// Clear the list of failure information
                    this.latestProcessService.LatestDlFailDictionary?.Clear();
                    
                    //// Clear the list of failure information
                    this.applicationDLProcessService.AppDlFailDictionary?.Clear();

                    //// Create the folder required for download process
                    if (!this.CreateLatestProcessFolders())
                    {
                        return DownloadSetupResult.Failure;
                    }

                    //// Download the products firmware
                    if (this.DownloadModelLatestXML( deviceID) == null)
                    {
                        return DownloadSetupResult.Failure;
                    }

                    return DownloadSetupResult.Success;
                }
                finally
                {
                    // Both flags are reset under the cancel lock, so CancelProcess cannot set
                    // IsCanceled after this reset has run.
                    lock (this.cancelSyncObject)
                    {
                        this.IsProcessing = false;
                        this.IsCanceled = false;
                    }
                }
            }
        }

        /// <summary>
        /// It executes until the download and parse of the products firmware XML file
        /// </summary>
        /// <param name="latestType">Processing branch (new and difference)</param>
        /// <returns>Result</returns>
        public DownloadSetupResult ExecuteOnlyLatestDLAndParse(LatestType latestType)
        {
            lock (this.downloadSyncObject)
            {
                try
                {
                    this.IsProcessing = true;

                    //// Clear the list of failure information
                    this.latestProcessService.LatestDlFailDictionary?.Clear();

                    //// Create the folder required for download process
                    if (!this.CreateLatestProcessFolders())
                    {
                        return DownloadSetupResult.Failure;
                    }

                    //// Download the xml file recursively
                    if (this.DownloadLatestXML(latestType) == null)
                    {
                        return DownloadSetupResult.Failure;
                    }

                    return DownloadSetupResult.Success;
                }
                finally
                {
                    lock (this.cancelSyncObject)
                    {
                        this.IsProcessing = false;
                        this.IsCanceled = false;
                    }
                }
            }
        }

        /// <summary>
        /// It executes until the download and parse of the products firmware XML file and subordinate Application XML / module file
        /// </summary>
        /// <param name="latestType">Processing branch</param>
        /// <returns>Whether or not to succeed</returns>
        public DownloadSetupResult ExecuteLatestDLProcess(LatestType latestType)
        {
            lock (this.downloadSyncObject)
            {
                try
                {
                    this.IsProcessing = true;

                    //// Clear the list of failure information
                    this.latestProcessService.LatestDlFailDictionary?.Clear();

                    //// Clear the list of failure information
                    this.applicationDLProcessService.AppDlFailDictionary?.Clear();

                    //// Reset the count of download size
                    this.latestProcessService.InitializeFileSizeCount();
                    this.applicationDLProcessService.InitializeFileSizeCount();
                    // Cleared so a total from an earlier run is not shown before this run's sizes
                    // are known.
                    this.DlTotalFilesSize = 0;

                    //// Create the folder required for download process
                    if (!this.CreateLatestProcessFolders())
                    {
                        return DownloadSetupResult.Failure;
                    }

                    //// Download the xml file recursively
                    var appDownloadList = this.DownloadLatestXML(latestType);
                    if (appDownloadList == null)
                    {
                        return DownloadSetupResult.Failure;
                    }

                    //// Send Details Download
                    if (latestType == LatestType.New)
                    {
                        // Send details are fetched only for a New run, and their result does not
                        // change the run's result.
                        this.DownloadSendDetails();
                    }

                    //// Count of all process required for setup
                    this.CountOfAppDLStep(appDownloadList);

                    //// Set object for parallel execution
                    var parallelOption = new ParallelOptions();
                    // Cancel checks and token creation share the lock that CancelProcess takes. A
                    // cancel either lands before this block and is seen here, or lands after the
                    // token exists and cancels it. It cannot fall between the two.
                    lock (this.cancelSyncObject)
                    {
                        if (this.IsCanceled)
                        {
                            return DownloadSetupResult.Failure;
                        }

                        // A new source is made on every run, so a token cancelled in an earlier
                        // run never stops this one.
                        this.cts = new System.Threading.CancellationTokenSource();
                        parallelOption.CancellationToken = this.cts.Token;
                        this.isDisposed = false;
                    }

                    //// Initialize the count
                    this.CurrentProcessCount = 0;

                    //// Default processing result: Normal end
                    var resultRet = DownloadSetupResult.Success;

                    //// Download Application setup software（When Cancel is executed, "cancelSyncObject" will be locked and the "IsCanceled" setting value will be changed. 
                    // Therefore, the "ExecuteLatestDLProcess" is exited for processing and the lock is released. 
                    // After that, the Dispose is executed at the OperationCanceledException part.）
                    try
                    {
                        // Items run in parallel, so DownloadAppModule, CountSync and the reuse
                        // list updates may run at the same time for different items.
                        Parallel.ForEach(appDownloadList, parallelOption, n =>
                        {
                            if (!this.DownloadAppModule(n, latestType))
                            {
                                if (n.IsRequiredApp)
                                {
                                    // Only a required app's failure changes the result; optional
                                    // apps may fail without it. Every parallel body writes the
                                    // same value, so concurrent writes cannot leave a mixed
                                    // result.
                                    resultRet = DownloadSetupResult.Failure;
                                }
                            }
                        });
                    }
                    catch (OperationCanceledException)
                    {
                        // Parallel.ForEach raises this once the token is cancelled. Items already
                        // started stop at their next IsCanceled check, and the stages they
                        // finished stay saved in the reuse list for the next run.
                        resultRet = DownloadSetupResult.Failure;
                    }
                    finally
                    {
                        this.Dispose();
                    }

                    //// For common firmware in masters multi-models collective advance download then record log of download time and file size.
                    if (this.isFirstDownload && latestType == LatestType.New &&
                        appDownloadList.All(p => p.AppDLProcessStep >= AppDLProcessStep.STEP3))
                    {
                        // Timing and size are logged only when this run fetched the products XML
                        // itself, used the common list, and every app got at least as far as its
                        // module download. Partial or reused runs therefore do not skew the log.
                        // The int cast holds about 24.8 days of milliseconds.
                        this.CommonProductsTotalDLTime.UpdateByValue((int)(DateTime.Now - this.dlStartTime).TotalMilliseconds);
                        ulong latestDlAlreadySize = this.latestProcessService.AlreadyDownloadSize;
                        ulong appDlAlreadySize = this.applicationDLProcessService.AlreadyDownloadSize;
                        this.CommonProductsTotalDLSize.UpdateByValue(latestDlAlreadySize + appDlAlreadySize);
                    }

                    return resultRet;
                }
                finally
                {
                    lock (this.cancelSyncObject)
                    {
                        this.IsProcessing = false;
                        this.IsCanceled = false;
                    }
                }
            }
        }

        /// <summary>
        /// It executes until the download and parse of the EpMasterSetup.xml
        /// </summary>
        /// <returns>Result</returns>
        public DownloadSetupResult ExecuteEPMasterSetupDLAndParse()
        {
            lock (this.downloadSyncObject)
            {
                try
                {
                    this.IsProcessing = true;

                    //// Clear the list of failure information
                    this.latestProcessService.LatestDlFailDictionary?.Clear();

                    //// Clear the list of failure information
                    this.applicationDLProcessService.AppDlFailDictionary?.Clear();

                    //// Reset the count of download size
                    this.latestProcessService.InitializeFileSizeCount();
                    this.applicationDLProcessService.InitializeFileSizeCount();

                    // The timer starts before the folders are made, so the logged time includes
                    // folder creation as well as the download.
                    this.dlStartTime = DateTime.Now;

                    //// Create the folder required for download process
                    if (!this.CreateLatestProcessFolders())
                    {
                        return DownloadSetupResult.Failure;
                    }

                    IAppDownloadInfo appDownloadInfo = null;
                    // An existing EPMasterSetup entry is reused so its saved stage lets finished
                    // stages be skipped.
                    if (CommonReuseDLInfo?.AppDownloadList != null)
                    {
                        foreach (IAppDownloadInfo appInfo in CommonReuseDLInfo.AppDownloadList)
                        {
                            if (appInfo.AppID == CoreConstants.EPMasterSetupAppID)
                            {
                                appDownloadInfo = appInfo;
                                break;
                            }
                        }
                    }

                    // This entry is added to the common list so SaveAppProcessReuseInfo, which
                    // searches that list for New runs, finds it by AppID.
                    if (appDownloadInfo == null)
                    {
                        appDownloadInfo = new AppDownloadInfo
                        {
                            AppID = CoreConstants.EPMasterSetupAppID,
                            AppXMLURL = CoreConstants.EPMasterSetupAppXMLURL
                        };
                        if (CommonReuseDLInfo.AppDownloadList == null)
                        {
                            CommonReuseDLInfo.AppDownloadList = new List<IAppDownloadInfo>();
                        }

                        CommonReuseDLInfo.AppDownloadList.Add(appDownloadInfo);
                    }

                    //// Download the EpMasterSetup.xml
                    if (this.DownloadAppModule(appDownloadInfo, LatestType.New))
                    {
                        //// For EpMasterSetup then record log of download time and file size.
                        this.EPMasterSetupTotalDLTime.UpdateByValue((int)(DateTime.Now - this.dlStartTime).TotalMilliseconds);
                        // Only the application service's size is logged, since this path downloads
                        // no products XML.
                        ulong appDlAlreadySize = this.applicationDLProcessService.AlreadyDownloadSize;
                        this.EPMasterSetupTotalDLSize.UpdateByValue(appDlAlreadySize);
                        return DownloadSetupResult.Success;
                    }

                    return DownloadSetupResult.Failure;
                }
                finally
                {
                    lock (this.cancelSyncObject)
                    {
                        this.IsProcessing = false;
                        this.IsCanceled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose processing
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.isDisposed)
            {
                this.cts.Dispose();
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Create the folder required for order process
        /// </summary>
        /// <returns>Result</returns>
        private bool CreateLatestProcessFolders()
        {
            // Folders are made in this order, and the first failure stops the rest.
            if (!this.latestProcessService.CreateLatestDLFolder())
            {
                return false;
            }

            if (!this.latestProcessService.CreateSendDetailsDLFolder())
            {
                return false;
            }

            if (!this.applicationDLProcessService.CreateAppXMLDLFolder())
            {
                return false;
            }

            if (!this.applicationDLProcessService.CreateAppModuleDLFolder())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// To download the XML file recursively
        /// </summary>
        /// <param name="latestType">Processing branch</param>
        /// <returns>List of App download information</returns>

        private List<IAppDownloadInfo> DownloadLatestXML(LatestType latestType)
        {
            // A cancel before the XML step returns null, which callers report as Failure.
            if (this.IsCanceled)
            {
                return null;
            }

            // isFirstDownload stays false when a saved XML path is reused. The timing and size log
            // in ExecuteLatestDLProcess therefore covers only runs that fetched the XML.
            this.isFirstDownload = false;

            // unit information
            string latestFullPath = null;
            List<IAppDownloadInfo> appDownloadInfoList = null;
            ILatestXMLInfo latestXMLInfo = null;

            // Reusable data saved in Shared instance
            if (latestType == LatestType.New)
            {
                // New results are shared by all models. Difference results are kept per DeviceID
                // of the last stored printer.
                latestFullPath = CommonReuseDLInfo.LatestFullPath;
                appDownloadInfoList = CommonReuseDLInfo.AppDownloadList;
                latestXMLInfo = CommonReuseDLInfo.LatestXMLInfo;
            }
            else
            {
                // Get the last selected model
                var targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                if (targetPrinter == null)
                {
                    return null;
                }

                // Key exists in dictionary (reusable)
                if (ModelReuseDLInfo.ContainsKey(targetPrinter.DeviceID))
                {
                    latestFullPath = ModelReuseDLInfo[targetPrinter.DeviceID].LatestFullPath;
                    appDownloadInfoList = ModelReuseDLInfo[targetPrinter.DeviceID].AppDownloadList;
                    latestXMLInfo = ModelReuseDLInfo[targetPrinter.DeviceID].LatestXMLInfo;
                }
                else
                {
                    // An empty entry is added now so the later indexer writes, and
                    // SaveAppProcessReuseInfo, find the key.
                    ModelReuseDLInfo.Add(targetPrinter.DeviceID, new ReuseDLInfo());
                }
            }

            // When downloading the XML file for the first time
            if (latestFullPath == null)
            {
                //// background information
                this.isFirstDownload = true;
                this.dlStartTime = DateTime.Now;

                //// Acquisition of the XML URL / local storage destination of download source
                string latestXmlUrl = null;
                if (!this.latestProcessService.GetSrcDstForLatestXML(latestType, out latestXmlUrl, out latestFullPath))
                {
                    return null;
                }

                //// Get Proxy server connection settings
                if (((IReadOnlyStorage<IProxyInfo>)StorageFactory.GetSharedInstance<IProxyInfo>()).ListAllAsReadOnly().FirstOrDefault() == null)
                {
                    //// Get Proxy server connection settings from OS
                    this.latestProcessService.GetProxyInfoFromOS(ref this.proxyInfo);
                }

                //// Download the products firmware XML file
                DownloadResult ret = this.latestProcessService.ExecuteObtainFile(latestXmlUrl, latestFullPath, this.proxyInfo);

                //// Proxy authentication dialog is display flag
                bool isProxyDlgExecute = false;

                //// In case of Forbidden
                if (ret == DownloadResult.ProxyError)
                {
                    //// Proxy authentication processing is required. (Authentication is necessary although proxy connection setting has not been set yet)
                    isProxyDlgExecute = true;
                    // FirmwareProcessST14002 is treated as a proxy sign-in request. The dialog is
                    // shown up to three times, and a cancelled dialog returns null at once.
                    this.IsNeedProxyAuth.UpdateByValue(true);

                    //// Display the proxy dialog and re-run the download (up to three times)
                    for (int i = 0; i < 3; i++)
                    {
                        //// Acquisition of Proxy information from Dialog
                        if (!this.latestProcessService.GetProxyInfoFromUI(ref this.proxyInfo, ref isProxyDlgExecute))
                        {
                            //// Cancel
                            return null;
                        }

                        //// Retry the download
                        ret = this.latestProcessService.ExecuteObtainFile(latestXmlUrl, latestFullPath, this.proxyInfo);

                        //// If forbidden occurs again, next processing
                        if (ret == DownloadResult.ProxyError)
                        {
                            // Another sign-in request shows the dialog again for the next attempt.
                            continue;
                        }

                        // If the third retry still gets a sign-in request, ret is not Success and
                        // the method returns null below.
                        break;
                    }
                }

                // Only a successful download stores the proxy and saves the XML path for reuse.
                // Any other result returns null, so the next call downloads again. The entered
                // proxy values are written to the OS only when the dialog was shown, and
                // GetProxyInfoFromUI may change that flag through its ref.
                if (ret == DownloadResult.Success)
                {
                    //// Save proxy connection information
                    StorageFactory.GetSharedInstance<IProxyInfo>().Add(this.proxyInfo);

                    //// When authentication is successful using proxy connection setting of OS value
                    if (isProxyDlgExecute)
                    {
                        //// Overwrite proxy connection setting with entered value
                        this.latestProcessService.SetProxyInfoToOS(this.proxyInfo);
                    }

                    if (latestType == LatestType.New)
                    {
                        //// Save the download folder for the next use
                        CommonReuseDLInfo.LatestFullPath = latestFullPath;
                    }
                    else
                    {
                        //// Get the downloaded model
                        var targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                        ModelReuseDLInfo[targetPrinter.DeviceID].LatestFullPath = latestFullPath;
                    }
                }
                else
                {
                    return null;
                }
            }

            // Checked again after the download, because a cancel may arrive while the file is
            // being fetched.
            if (this.IsCanceled)
            {
                return null;
            }

            // At the time of XML parse execution there is no processing result
            if (appDownloadInfoList == null || latestXMLInfo == null)
            {
                //// Parse the products firmware XML file
                LatestXMLInfo xmlInfo = null;
                // Parsing runs whenever either saved result is missing. This includes a reused
                // path after an earlier parse or CreateAppDownloadInfo call failed; the file on
                // disk is then parsed again instead of fetched.
                if (!this.latestProcessService.LatestXMLParse(latestFullPath, out xmlInfo))
                {
                    return null;
                }

                //// Create AppDownloadInfo reflecting the latest included Application software
                var downloadInfo = this.latestProcessService.CreateAppDownloadInfo(xmlInfo);
                if (downloadInfo != null)
                {
                    appDownloadInfoList = downloadInfo;
                    latestXMLInfo = xmlInfo;

                    // Save unique information
                    if (latestType == LatestType.New)
                    {
                        // The returned list is the same one kept for reuse, so stage updates on
                        // its items are seen by later runs.
                        CommonReuseDLInfo.AppDownloadList = appDownloadInfoList;
                        CommonReuseDLInfo.LatestXMLInfo = xmlInfo;
                    }
                    else
                    {
                        //// Get the downloaded model
                        var targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                        ModelReuseDLInfo[targetPrinter.DeviceID].AppDownloadList = appDownloadInfoList;
                        ModelReuseDLInfo[targetPrinter.DeviceID].LatestXMLInfo = xmlInfo;
                    }
                }
                else
                {
                    return null;
                }
            }

            //// Save acquisition XML information
            if (latestType == LatestType.Difference)
            {
                // Only the Difference branch adds the XML info to shared storage here;
                // DownloadModelLatestXML adds it on every success.
                StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(latestXMLInfo);
            }

            return appDownloadInfoList;
        }

        /// <summary>
        /// To download the XML file of models to be advanced
        /// </summary>
        /// <param name="deviceID">Selected Model DeviceID</param>
        /// <returns>List of App download information</returns>
        private List<IAppDownloadInfo> DownloadModelLatestXML(string deviceID)
        {
            // A null or empty device ID returns null before any entry is added to
            // ModelReuseDLInfo.
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }
            if (this.IsCanceled)
            {
                return null;
            }

            this.isFirstDownload = false;

            // unit information
            string latestFullPath = null;
            List<IAppDownloadInfo> appDownloadInfoList = null;
            ILatestXMLInfo latestXMLInfo = null;

            // Key exists in dictionary (reusable)
            if (ModelReuseDLInfo.ContainsKey(deviceID))
            {
                // Keyed by the given device ID, not by the last stored printer as in
                // DownloadLatestXML.
                latestFullPath = ModelReuseDLInfo[deviceID].LatestFullPath;
                appDownloadInfoList = ModelReuseDLInfo[deviceID].AppDownloadList;
                latestXMLInfo = ModelReuseDLInfo[deviceID].LatestXMLInfo;
            }
            else
            {
                ModelReuseDLInfo.Add(deviceID, new ReuseDLInfo());
            }

            // When downloading the XML file for the first time
            if (latestFullPath == null)
            {
                //// background information
                this.isFirstDownload = true;
                this.dlStartTime = DateTime.Now;

                //// Acquisition of the XML URL / local storage destination of download source
                string latestXmlUrl = null;
                if (!this.latestProcessService.GetSrcDstForLatestXML(out latestXmlUrl, out latestFullPath, deviceID))
                {
                    return null;
                }

                //// Get Proxy server connection settings　
                if (((IReadOnlyStorage<IProxyInfo>)StorageFactory.GetSharedInstance<IProxyInfo>()).ListAllAsReadOnly().FirstOrDefault() == null)
                {
                    //// Get Proxy server connection settings from OS
                    this.latestProcessService.GetProxyInfoFromOS(ref this.proxyInfo);
                }

                //// Download the products firmware XML file
                DownloadResult ret =  this.latestProcessService.ExecuteObtainFile(latestXmlUrl, latestFullPath, this.proxyInfo);

                //// Proxy authentication dialog is display flag
                bool isProxyDlgExecute = false;

                //// In case of Forbidden
                if (ret == DownloadResult.ProxyError)
                {
                    //// Proxy authentication processing is required. (Authentication is necessary although proxy connection setting has not been set yet)
                    isProxyDlgExecute = true;
                    this.IsNeedProxyAuth.UpdateByValue(true);

                    //// Display the proxy dialog and re-run the download (up to three times)
                    for (int i = 0; i < 3; i++)
                       
                    {
                        //// Acquisition of Proxy information from Dialog
                        if (!this.latestProcessService.GetProxyInfoFromUI(ref this.proxyInfo, ref isProxyDlgExecute))
                        {
                            //// Cancel
                            return null;
                        }

                        //// Retry the download
                        ret = this.latestProcessService.ExecuteObtainFile(latestXmlUrl, latestFullPath, this.proxyInfo);
                        if (ret == DownloadResult.ProxyError)
                        {
                            continue;
                        }

                        break;
                    }
                }

                if (ret == DownloadResult.Success)
                {
                    //// Save proxy connection information
                    StorageFactory.GetSharedInstance<IProxyInfo>().Add(this.proxyInfo);

                    //// When authentication is successful using proxy connection setting of OS value
                    if (isProxyDlgExecute)
                    {
                        //// Overwrite proxy connection setting with entered value
                        this.latestProcessService.SetProxyInfoToOS(this.proxyInfo);
                    }

                    //// Save the download folder for the next use
                    ModelReuseDLInfo[deviceID].LatestFullPath = latestFullPath;
                }
                else
                {
                    return null;
                }
            }

            if (this.IsCanceled)
            {
                return null;
            }

            // At the time of XML parse execution there is no processing result
            if (appDownloadInfoList == null || latestXMLInfo == null)
            {
                //// Parse the products firmware XML file
                LatestXMLInfo xmlInfo = null;
                if (!this.latestProcessService.LatestXMLParse(latestFullPath, out xmlInfo))
                {
                    return null;
                }

                //// Create AppDownloadInfo reflecting the latest included Application software
                var downloadInfo = this.latestProcessService.CreateAppDownloadInfo(xmlInfo);
                if (downloadInfo != null)
                {
                    appDownloadInfoList = downloadInfo;
                    latestXMLInfo = xmlInfo;

                    //// Save unique information
                    ModelReuseDLInfo[deviceID].AppDownloadList = appDownloadInfoList;
                    ModelReuseDLInfo[deviceID].LatestXMLInfo = xmlInfo;
                }
                else
                {
                    return null;
                }
            }

            //// Save acquisition XML information
            StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(latestXMLInfo);

            return appDownloadInfoList;
        }

        /// <summary>
        /// Count all process required for download process
        /// </summary>
        /// <param name="appDownloadList">List of App download information</param>
        private void CountOfAppDLStep(List<IAppDownloadInfo> appDownloadList)
        {
            // Worked example: items at STEP0, STEP2 and STEP4 give a process total of 3 + 2 + 0 =
            // 5 and a download total of 2 + 1 + 0 = 3.
            int totalProCount = 0;
            int totalDLProCount = 0;

            foreach (IAppDownloadInfo appDownloadInfo in appDownloadList)
            {
                switch (appDownloadInfo.AppDLProcessStep)
                {
                    // These counts must match DownloadAppModule. It calls CountSync once after the
                    // XML download block, once after the module download block and once after the
                    // unzip block. So an item at STEP0 counts three times, at STEP1 or STEP2
                    // twice, at STEP3 once and at STEP4 not at all. Only the app XML and the
                    // module are downloads; parse and unzip are not.
                    case AppDLProcessStep.STEP0:
                        totalProCount += 1 + 1 + 1;
                        totalDLProCount += 1 + 1;
                        break;
                    case AppDLProcessStep.STEP1:
                    case AppDLProcessStep.STEP2:
                        totalProCount += 1 + 1;
                        totalDLProCount++;
                        break;
                    case AppDLProcessStep.STEP3:
                        totalProCount++;
                        break;
                    case AppDLProcessStep.STEP4:
                        break;
                }
            }

            // The field is zeroed first, so whenever the new total is nonzero it differs from the
            // stored value. The setter then sees a change to report even if the total equals that
            // of the previous run.
            this.totalProcessCount = 0;
            this.TotalProcessCount = totalProCount;
            // Service_PropertyChanged compares the service's DLSizeDecisionCount with this value
            // to know when every planned download has its size. It must be set before the parallel
            // downloads start.
            this.totalDLProcessCount = totalDLProCount;
        }

        /// <summary>
        /// Download Send Details
        /// </summary>
        /// <returns>Download Result</returns>
        private bool DownloadSendDetails()
        {
            // Returns false only when the source and destination cannot be made. A failed download
            // or parse still returns true and leaves the previously stored send details in place.
            if (!this.latestProcessService.GetSrcDstForSendDetailsXML(out string sendDetailsXmlUrl, out string sendDetailsFullPath))
            {
                return false;
            }

            if (this.latestProcessService.ExecuteObtainFile(sendDetailsXmlUrl, sendDetailsFullPath, this.proxyInfo) == DownloadResult.Success)
            {
                if (this.latestProcessService.SendDetailsXMLParse(sendDetailsFullPath, out SendDetailsXMLInfo sendDetailsXmlInfo))
                {
                    // All earlier entries are removed first, so storage holds at most the one just
                    // parsed.
                    StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().RemoveAll();
                    StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(sendDetailsXmlInfo);
                }
            }

            return true;
        }

        /// <summary>
        /// Download Application software
        /// </summary>
        /// <param name="appDownloadInfo">Download information</param>
        /// <param name="latestType">Processing branch</param>
        /// <returns>Whether or not to succeed</returns>
        private bool DownloadAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            // Each item moves from STEP0 to STEP4 one stage at a time and resumes from the stage
            // saved in the reuse list, so a later run does not repeat finished stages. A failed
            // stage leaves the step where it was, which makes every later stage skip. The result
            // is true only when the item reaches STEP4.
            bool result = false;

            // Cancel is checked between stages, not inside them, so a stage already running
            // finishes before the item stops.
            if (this.IsCanceled)
            {
                return false;
            }

            //// Download process of Application XML
            if ((int)appDownloadInfo.AppDLProcessStep < (int)AppDLProcessStep.STEP1)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.STEP0)
                {
                    this.ExecuteAPPXMLDownload(ref appDownloadInfo, latestType);
                }

                // This counts even when the stage fails, so progress still reaches
                // TotalProcessCount for items that stop early. Only a cancel returns before the
                // remaining counts.
                this.CountSync();
            }

            if (this.IsCanceled)
            {
                return false;
            }

            //// Application XML parse process
            if ((int)appDownloadInfo.AppDLProcessStep < (int)AppDLProcessStep.STEP2)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.STEP1)
                {
                    this.ExecuteAPPXMLParse(ref appDownloadInfo, latestType);
                }
            }

            if (this.IsCanceled)
            {
                return false;
            }

            //// Download process of Application setup software
            if ((int)appDownloadInfo.AppDLProcessStep < (int)AppDLProcessStep.STEP3)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.STEP2)
                {
                    this.ExecuteAPPModuleDownload(ref appDownloadInfo, latestType);
                }

                this.CountSync();
            }

            if (this.IsCanceled)
            {
                return false;
            }

            //// Unload Application setup software
            if ((int)appDownloadInfo.AppDLProcessStep < (int)AppDLProcessStep.STEP4)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.STEP3)
                {
                    this.ExecuteAPPModuleUnZip(ref appDownloadInfo, latestType);
                }

                this.CountSync();
            }

            // Items already at STEP4 from an earlier run still add their path here, so each
            // successful call adds one entry to shared storage.
            if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.STEP4)
            {
                //// Information saved in shared instance for setup
                StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new Core.CoreObjects.DLFileFullPathInfos.AppDLFilePathInfo(appDownloadInfo.AppID, appDownloadInfo.AppModuleUnZipFullPath, appDownloadInfo.AppVer));

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Run XML download processing
        /// </summary>
        /// <param name="appDownloadInfo">IAppDownloadInfo</param>
        /// <param name="latestType">Processing branch</param>
        /// <returns>Results of XML download processing</returns>
        private bool ExecuteAPPXMLDownload(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            //// Acquisition of the XML URL / local storage destination of App XML download source
            if (!this.applicationDLProcessService.GetSrcDstForAppXML(appDownloadInfo, latestType, out string appXmlUrl, out string appXmlDownloadFolder))
            {
                return false;
            }

            //// Try Download
            if (this.applicationDLProcessService.ExecuteObtainFile(appXmlUrl, appXmlDownloadFolder, this.proxyInfo))
            {
                // The download destination is stored as the XML path because ExecuteAPPXMLParse
                // reads the file from AppXMLFullPath.
                appDownloadInfo.AppXMLFullPath = appXmlDownloadFolder;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.STEP1;

                //// Save that information maintains succeeded download
                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.STEP1, appXmlDownloadFolder);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Run XML Parser processing
        /// </summary>
        /// <param name="appDownloadInfo">IAppDownloadInfo</param>
        /// <param name="latestType">Processing branch</param>
        /// <returns>Results of XML parser processing</returns>
        private bool ExecuteAPPXMLParse(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            //// Parse Application XML
            if (!this.applicationDLProcessService.ApplicationXMLParse(appDownloadInfo.AppXMLFullPath, out ApplicationXMLInfo appXmlInfo))
            {
                return false;
            }

            //// Acquisition of the URL / version information of Application
            if (this.applicationDLProcessService.GetAppModuleDLInfo(appXmlInfo, out string appModuleURL, out string appVer))
            {
                // The step advances only when both the module URL and the version were found.
                // Otherwise it stays at STEP1.
                appDownloadInfo.AppVer = appVer;
                appDownloadInfo.AppModuleURL = appModuleURL;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.STEP2;

                //// Save that information maintains succeeded parse
                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.STEP2, appModuleURL);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// To execute Application setup software download processing
        /// </summary>
        /// <param name="appDownloadInfo">Download information</param>
        /// <param name="latestType">Processing branch</param>
        /// <returns>Successful completion., Processing results</returns>
        private bool ExecuteAPPModuleDownload(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            //// Acquisition of the download source URL (some models define URL for each device on the server side)
            if (!this.applicationDLProcessService.GetSrcDstForAppModule(appDownloadInfo, latestType, out string appModuleUrl, out string appModuleFullPath))
            {
                return false;
            }

            //// Try Download
            if (this.applicationDLProcessService.ExecuteObtainFile(appModuleUrl, appModuleFullPath, this.proxyInfo))
            {
                appDownloadInfo.AppModuleFullPath = appModuleFullPath;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.STEP3;

                //// Save that information maintains succeeded download
                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.STEP3, appModuleFullPath);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Run Unzip processing
        /// </summary>
        /// <param name="appDownloadInfo">IAppDownloadInfo</param>
        /// <param name="latestType">Processing branch</param>
        /// <returns>Results of Unzip processing</returns>
        private bool ExecuteAPPModuleUnZip(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            //// Unload Application setup software
            string unZipFullPath = this.applicationDLProcessService.ExecuteApplicationUnZip(appDownloadInfo.AppModuleFullPath);
            // A null path means the unzip failed; the step then stays at STEP3.
            if (unZipFullPath != null)
            {
                appDownloadInfo.AppModuleUnZipFullPath = unZipFullPath;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.STEP4;

                //// Save that information maintains succeeded unload
                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.STEP4, unZipFullPath);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Count of number of downloads
        /// </summary>
        private void CountSync()
        {
            lock (this.countSyncObject)
            {
                // The increment reads and then writes the property, so the lock stops parallel
                // items from losing counts.
                this.CurrentProcessCount++;
            }
        }

        /// <summary>
        /// Save information maintains succeeded download
        /// </summary>
        /// <param name="latestType">Processing branch</param>
        /// <param name="targetAppID">AppID of the download completed Application setup software</param>
        /// <param name="appDLProcessStep">AppDLProcessStep</param>
        /// <param name="source">Downloaded UnZip full path</param>
        private static void SaveAppProcessReuseInfo(LatestType latestType, string targetAppID, AppDLProcessStep appDLProcessStep, string source)
        {
            List<IAppDownloadInfo> appDownloadInfoList;

            // Reusable data saved in Shared instance
            if (latestType == LatestType.New)
            {
                appDownloadInfoList = CommonReuseDLInfo.AppDownloadList;
            }
            else
            {
                // Get the last selected model
                var targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                // This relies on DownloadLatestXML having added an entry for this printer's
                // DeviceID; with no printer stored or no entry, this throws. The printer is looked
                // up again, so it must still be the last one stored.
                appDownloadInfoList = ModelReuseDLInfo[targetPrinter.DeviceID].AppDownloadList;
            }

            //// Reflect download process results
            foreach (IAppDownloadInfo appDownloadInfo in appDownloadInfoList)
            {
                // Only the first item with a matching AppID is updated.
                if (targetAppID == appDownloadInfo.AppID)
                {
                    appDownloadInfo.AppDLProcessStep = appDLProcessStep;

                    switch (appDLProcessStep)
                    {
                        case AppDLProcessStep.STEP1:
                            //// Refer destination used for parsing
                            appDownloadInfo.AppXMLFullPath = source;
                            break;
                        case AppDLProcessStep.STEP2:
                            //// Refer destination used for download next
                            appDownloadInfo.AppModuleURL = source;
                            break;
                        case AppDLProcessStep.STEP3:
                            //// Refer destination used for unload
                            appDownloadInfo.AppModuleFullPath = source;
                            break;
                        case AppDLProcessStep.STEP4:
                            //// Refer destination last executing the application
                            appDownloadInfo.AppModuleUnZipFullPath = source;
                            break;
                        case AppDLProcessStep.STEP0: break;
                        default: break;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// The PropertyChanged Event 
        /// </summary>
        /// <param name="sender">The Property name</param>
        /// <param name="e">The Property value</param>
        private void Service_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Events from any other sender are ignored.
            var applicationDLProcessService = sender as IApplicationDLProcessService;
            if (applicationDLProcessService != null)
            {
                // Only the application service is subscribed, so this tracks bytes of app XML and
                // module downloads, not of the products XML. These events may arrive from the
                // parallel download threads.
                if (e.PropertyName == nameof(IApplicationDLProcessService.AlreadyDownloadSize))
                {
                    this.AlreadyDownloadSize = applicationDLProcessService.AlreadyDownloadSize;
                }
                // The total file size is published only once the number of downloads with a known
                // size equals the planned download count. With 3 planned downloads,
                // DlTotalFilesSize stays as it was until the third size is known.
                if ((e.PropertyName == nameof(IApplicationDLProcessService.DLSizeDecisionCount))
                     && (applicationDLProcessService.DLSizeDecisionCount == this.totalDLProcessCount))
                {
                    this.DlTotalFilesSize = applicationDLProcessService.DlTotalFilesSize;
                }
            }
        }
    }
}
