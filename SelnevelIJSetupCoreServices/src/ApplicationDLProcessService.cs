using Selnevel.IJ.Common.Core;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    public class ApplicationDLProcessService : ServiceBase, IApplicationDLProcessService, INotifyPropertyChanged
    {
        public Dictionary<string, uint> AppDlFailDictionary { get; set; } = new Dictionary<string, uint>();
        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private bool isCanceled;
        private ulong alreadyDownloadedSize;
        private int dLSizeDecisionCount;
        private readonly object sizeCountSyncObject = new object();

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="dllWrapperList">Dll wrapper list</param>
        public ApplicationDLProcessService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // Takes the first ICnwhdlWrapper in the list, or null if none is present.
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }

        #region Event handlers

        /// <summary>
        /// Notify that a property value has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Property to indicate whether the process is cancelling or has cancelled or not.
        /// </summary>
        public bool IsCanceled
        {
            get { return this.isCanceled; }
            set { BindingHelper.SetProperty(ref this.isCanceled, value, this.PropertyChanged, this, "IsCanceled"); }
        }

        /// <summary>
        /// Property to hold already downloaded size
        /// </summary>
        public ulong AlreadyDownloadSize
        {
            get { return this.alreadyDownloadedSize; }
            set { BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this, "AlreadyDownloadSize"); }
        }

        /// <summary>
        /// Property to hold Download size decision Count
        /// </summary>
        public int DLSizeDecisionCount
        {
            get { return this.dLSizeDecisionCount; }
            set { BindingHelper.SetProperty(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this, "DLSizeDecisionCount"); }
        }

        /// <summary>
        /// Property to hold download total file size
        /// </summary>
        public ulong DlTotalFilesSize { get; set; }

        /// <summary>
        /// Property of XMLCheckHandler
        /// </summary>
        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        /// <summary>
        /// Property of DLSrcDstMakeHandler
        /// </summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Property of GetApplicationUniqueInfoHandler
        /// </summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="xMLCheckHandler">XML check handler</param>
        /// <param name="dLSrcDstMakeHandler">DL src dst make handler</param>
        /// <param name="getApplicationUniqueInfoHandler">Get application unique info handler</param>
        /// <param name="usecaseChangedEventHandler">Use case changed event handler</param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
            // Delegates are immutable, so Combine builds a new delegate. The ref parameter is what
            // lets the caller's field hold this added handler.
            usecaseChangedEventHandler = (PropertyChangedEventHandler)Delegate.Combine(usecaseChangedEventHandler, new PropertyChangedEventHandler(this.Usecase_PropertyChanged));
        }

        /// <summary>
        /// Create application XML download folder
        /// </summary>
        /// <returns>Is success or not</returns>
        public bool CreateAppXMLDLFolder()
        {
            // Returns false when Initialize has not supplied a DLSrcDstMakeHandler.
            return this.DLSrcDstMakeHandler?.CreateAppXMLDLFolder() ?? false;
        }

        /// <summary>
        /// Create application module download folder
        /// </summary>
        /// <returns>Is success or not</returns>
        public bool CreateAppModuleDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppModuleDLFolder() ?? false;
        }

        /// <summary>
        /// Get the source and destination for the download of the application XML
        /// </summary>
        /// <param name="appDownloadInfo">Application download infomation</param>
        /// <param name="latestType">latest type</param>
        /// <param name="src">URL of the download target XML</param>
        /// <param name="dst">Saving destination path of the application XML</param>
        /// <returns>Is success or not</returns>
        public virtual bool GetSrcDstForAppXML(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.New)
            {
                // Common level (no printer)
                src = appDownloadInfo?.AppXMLURL;
                // appDownloadInfo must be non-null because AppID is read without a null check. A
                // null DLSrcDstMakeHandler leaves dst null and the method returns false.
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(appDownloadInfo.AppID);
            }
            else
            {
                // Printer level
                IPrinter printer =
                    StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                src = appDownloadInfo?.AppXMLURL;
                // Uses the most recently stored printer. If no printer is stored, printer is null
                // and this line throws.
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(printer.DeviceID, appDownloadInfo.AppID);
            }

            // src and dst are always assigned, even when false is returned.
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the source and destination for the download of the application module
        /// </summary>
        /// <param name="appDownloadInfo">Application download infomation</param>
        /// <param name="latestType">latest type</param>
        /// <param name="src">URL of the download target application module</param>
        /// <param name="dst">Saving destination path of the application</param>
        /// <returns>Is success or not</returns>
        public virtual bool GetSrcDstForAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.New)
            {
                // Common level (no printer)
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(appDownloadInfo.AppID);
            }
            else
            {
                // Printer level
                IPrinter printer =
                    StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(printer.DeviceID, appDownloadInfo.AppID);

            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse application xml
        /// </summary>
        /// <param name="appXMLFilePath">Application xml file path</param>
        /// <param name="applicationXMLInfo">Application xml info</param>
        /// <returns>If the file analysis succeeded or not</returns>
        public virtual bool ApplicationXMLParse(string appXMLFilePath, out ApplicationXMLInfo applicationXMLInfo)
        {
            // The constructor parses the file. A null RecordInfoList is the only failure signal
            // checked here.
            applicationXMLInfo = new ApplicationXMLInfo(appXMLFilePath);

            if (applicationXMLInfo?.RecordInfoList == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the download information required by the application module
        /// </summary>
        /// <param name="applicationXMLInfo">Application XML information</param>
        /// <param name="url">URL of the download target application module</param>
        /// <param name="version">Application Module version</param>
        /// <returns>Is success or not</returns>
        public bool GetAppModuleDLInfo(ApplicationXMLInfo applicationXMLInfo, out string url, out string version)
        {
            // Both out values are set to empty first so they are defined when no record matches.
            url = string.Empty;
            version = string.Empty;

            // Records are checked in file order, and the first one matching both device and OS is
            // used. Later records are never read.
            foreach (IRecordInfo targetRecordInfo in applicationXMLInfo.RecordInfoList)
            {
                // Only the first TargetInfo of each record is checked. An empty TargetInfoList
                // throws, and a null TargetModel makes IsTargetDevice throw.
                if (!this.IsTargetDevice(targetRecordInfo.TargetInfoList[0].TargetModel))
                {
                    continue;
                }

                if (!this.XMLCheckHandler.IsSupportOS(targetRecordInfo.CoverOSInfoList))
                {
                    continue;
                }

                // Is target Device and OSType
                version = targetRecordInfo.RecordVer;
                // If several "full" entries have a URL, the last one wins.
                foreach (IDownloadInfo targetDownloadInfo in targetRecordInfo.DownloadInfoList)
                {
                    // id is "full"
                    if (targetDownloadInfo.ID == "full" && !string.IsNullOrEmpty(targetDownloadInfo.URL))
                    {
                        url = targetDownloadInfo.URL;
                    }
                }

                // Returns true as soon as a record matches device and OS, even if no usable "full"
                // URL was found. In that case url is still empty, so callers must check it as well
                // as the result.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Download application xml file
        /// </summary>
        /// <param name="url">URL of the download target XML</param>
        /// <param name="path">Saving destination path of the application XML</param>
        /// <param name="proxyInfo">Proxy infomation</param>
        /// <returns>Download result</returns>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// Initialize File Size Count
        /// </summary>
        public void InitializeFileSizeCount()
        {
            // The backing fields are set directly, so resetting raises no PropertyChanged for
            // these counters.
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        /// <summary>
        /// Excuete UnZip of Application
        /// </summary>
        /// <param name="appZipFilePath">Application Dowloaded zip file path</param>
        /// <returns>Extracted Folder path</returns>
        public string ExecuteApplicationUnZip(string appZipFilePath)
        {
            if (!File.Exists(appZipFilePath))
            {
                return null;
            }

            // ZipFile.Extract create folder same name as zip file name in temporary
            // folder. Create Temporary folder for unzip function  
            string temporaryZipExtractFolder = DLSrcDstMakeHandler.CreateUnZipFolder(appZipFilePath);

            // If the extraction folder cannot be created, nothing is extracted and null is
            // returned.
            if (temporaryZipExtractFolder == null)
            {
                return null;
            }

            try
            {
                ZipFile.ExtractToDirectory(appZipFilePath, temporaryZipExtractFolder);
            }
            catch (Exception)
            {
                // Any extraction failure returns null, including an entry that already exists in
                // the folder. Files extracted before the failure are left in place.
                return null;
            }

            string[] unzippedExtractFolder = Directory.GetDirectories(temporaryZipExtractFolder);

            // Only directories at the archive root are counted, so root-level files are ignored.
            // An archive with "App/" and "readme.txt" at the root yields the App path. Two root
            // folders, or none, yield null.
            if (unzippedExtractFolder.Length != 1)
            {
                return null;
            }

            // After the length check, this is always the single root folder.
            return unzippedExtractFolder.ElementAtOrDefault(0);
        }
        #endregion

        #region Download methods

        /// <summary>
        /// Download file by the relevant substance is file from the specified URL and download it
        /// </summary>
        /// <param name="url">URL of the download target file</param>
        /// <param name="path">Saving destination path of the file</param>
        /// <param name="proxyInfo">Proxy information</param>
        /// <returns>Download result</returns>
        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            bool isDownloadSuccess = false;

            // A new handler is created per call, so progress events for this download come from
            // their own sender.
            IDownloadHandler dlHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            dlHandler.PropertyChanged += this.DownloadHandler_PropertyChanged;
            // The service's event field is passed by ref so the handler can work with the same
            // delegate. It is handed back through RemovePropertyChanged after the download.
            dlHandler.SetPropertyChanged(ref this.PropertyChanged);

            // Download
            DownloadResult dlResult = dlHandler.ExecuteDownload(url, path, proxyInfo);

            if (dlResult == DownloadResult.Success)
            {
                isDownloadSuccess = true;
            }

            // Only these results are recorded as failures. Any other non-success result
            // returns false without an entry.
            if (dlResult == DownloadResult.TimeoutError || dlResult == DownloadResult.OtherError)
            {
                // A repeated failure of the same URL replaces its earlier entry. The value is the
                // handler's HTTP state code.
                this.AppDlFailDictionary[url] = dlHandler.HttpStateCode;
            }
            dlHandler.RemovePropertyChanged(ref this.PropertyChanged);

            return isDownloadSuccess;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Check whether the device XML is the same as the device that this software is supporting or not.
        /// </summary>
        /// <param name="targetDeviceList">Device XML</param>
        /// <returns>If the specified device and target matches, it will be true</returns>
        private bool IsTargetDevice(List<string> targetDeviceList)
        {
            // A null list throws rather than counting as a non-match, which aborts the record
            // search in GetAppModuleDLInfo.
            if (targetDeviceList == null)
            {
                throw new ArgumentNullException("targetDeviceList");
            }

            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            foreach (var device in targetDeviceList)
            {
                // check is all device
                if (device == printer?.DeviceID || device == "all")
                {
                    // is target model
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// PropertyChanged for usecases.
        /// </summary>
        /// <param name="sender">A Usecase.</param>
        /// <param name="e">The PropertyChanged Event Arguments.</param>
        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var process = sender as IOnlineProcessUseCase;

            // Only cancellation changes from IOnlineProcessUseCase senders are mirrored. Other
            // senders and other properties are ignored.
            if ((process != null) && e.PropertyName == "IsCanceled")
            {
                // The value goes through the property setter so that PropertyChanged is raised for
                // listeners of this service.
                this.IsCanceled = process.IsCanceled;
            }
        }

        /// <summary>
        /// PropertyChanged for downloadHandlers
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The PropertyChanged Event Arguments.</param>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Execute to exclusive.PropertyChanged should be issued for each model
            lock (this.sizeCountSyncObject)
            {
                DownloadHandler downloadHandler = sender as DownloadHandler;
                if (downloadHandler != null)
                {
                    if (e.PropertyName == "NewlyDownloadedSize")
                    {
                        // Several downloads may report through this handler, and += on a ulong is
                        // not atomic. That is why these counters are updated only inside the lock.
                        this.AlreadyDownloadSize += downloadHandler.NewlyDownloadedSize;
                    }

                    if (e.PropertyName == "DlTotalFileSize")
                    {
                        // An unknown total counts as 0 but still counts as a decided file. For
                        // example, totals of 100 and null give DlTotalFilesSize 100 and
                        // DLSizeDecisionCount 2.
                        this.DlTotalFilesSize += downloadHandler.DlTotalFileSize.GetValueOrDefault();
                        // One increment per file whose total size has been reported, whether or
                        // not the size was known.
                        this.DLSizeDecisionCount++;
                    }
                }
            }
        }

        #endregion
    }
}
