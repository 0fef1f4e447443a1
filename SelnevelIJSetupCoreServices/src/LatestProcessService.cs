using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using CommonConstants = Selnevel.IJ.Setup.Core.Properties.CoreConstants;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Fetches the application catalogs, keeps the apps that fit the user's language and OS, and
    /// downloads files. Cancellation and download progress are exposed through PropertyChanged.
    /// </summary>
    public class LatestProcessService : ServiceBase, ILatestProcessService, INotifyPropertyChanged
    {
        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private readonly ICnwwapiWrapper cnwwapiWrapper;
        private bool isCanceled;
        private ulong alreadyDownloadedSize = 0;
        /// <summary>
        /// Counts how many downloads have reported their total size. Paired with DlTotalFilesSize,
        /// a caller can tell when every planned download has reported.
        /// </summary>
        private int dLSizeDecisionCount = 0;

        /// <summary>Gets or sets the LatestDlFailDictionary</summary>
        public Dictionary<string, uint> LatestDlFailDictionary { get; set; } = new Dictionary<string, uint>();

        public LatestProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Only the first ICnwhdlWrapper in the list is used. The entry is wrapped for
            // automatic logging before it is stored.
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>Occurs when [property changed].</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets or sets a value indicating whether this instance is canceled.</summary>
        public bool IsCanceled
        {
            get { return this.isCanceled; }

            set { BindingHelper.SetProperty<bool>(ref this.isCanceled, value, this.PropertyChanged, this, "IsCanceled"); }
        }

        /// <summary>Gets or sets the size of the downloaded.</summary>
        public ulong AlreadyDownloadSize
        {
            get { return this.alreadyDownloadedSize; }
            set { BindingHelper.SetProperty<ulong>(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this, "AlreadyDownloadSize"); }
        }

        /// <summary>Gets or sets the number of downloads whose total size has been determined.</summary>
        public int DLSizeDecisionCount
        {
            get { return this.dLSizeDecisionCount; }
            set { BindingHelper.SetProperty<int>(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this, "DLSizeDecisionCount"); }
        }

        /// <summary>Gets or sets the dl total files size.</summary>
        public ulong DlTotalFilesSize { get; set; } = 0;

        /// <summary>Gets or sets the XML check handler.</summary>
        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        /// <summary>Gets or sets the DL SRC DST make handler.</summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>Gets or sets the application unique info handler.</summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        /// <summary>Initializes the specified XML check handler.</summary>
        /// <param name="xMLCheckHandler">The XML check handler.</param>
        /// <param name="dLSrcDstMakeHandler">The downloadSource make handler.</param>
        /// <param name="getApplicationUniqueInfoHandler">The application unique key name handler.</param>
        /// <param name="usecaseChangedEventHandler">The usecase change event handler.</param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
            // The delegate is taken by ref because delegates are immutable. Adding the handler to
            // a copy would leave the caller's event without this subscription.
            usecaseChangedEventHandler += new PropertyChangedEventHandler(this.Usecase_PropertyChanged);
        }

        /// <summary> Create the folder for latest XML </summary>
        /// <returns>Whether the process was successful or not</returns>
        public bool CreateLatestDLFolder()
        {
            // A missing handler gives false, the same as a failed folder creation.
            return this.DLSrcDstMakeHandler?.CreateLatestFolder() == true;
        }

        /// <summary>Create the folder for send details XML </summary>
        /// <returns>Whether the process was successful or not</returns>
        public bool CreateSendDetailsDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateSendDetailsFolder() == true;
        }

        /// <summary>Gets the source and destination for latest xml.</summary>
        /// <param name="latestType">Latest type.</param>
        /// <param name="src">The source.</param>
        /// <param name="dst">The destination.</param>
        /// <returns>Whether the process was successful or not</returns>
        public virtual bool GetSrcDstForLatestXML(LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.New)
            {
                src = this.DLSrcDstMakeHandler?.GetLatestXMLUrl();
                dst = this.DLSrcDstMakeHandler?.GetLatestFilePath();
            }
            else
            {
                // Any other catalog type is fetched for the last printer in shared storage, using
                // its DeviceID.
                IPrinter printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                if (printer == null)
                {
                    src = null;
                    dst = null;
                    return false;
                }

                src = this.DLSrcDstMakeHandler?.GetLatestXMLUrl(printer.DeviceID);
                dst = this.DLSrcDstMakeHandler?.GetLatestFilePath(printer.DeviceID);
            }

            // Both the URL and the local path must be non-empty before any download is attempted.
            if (string.IsNullOrEmpty(src)
                || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>Gets the source and destination for latest xml.</summary>
        /// <param name="src">The source.</param>
        /// <param name="dst">The destination.</param>
        /// <param name="deviceID">Device ID</param>
        /// <returns>Whether the process was successful or not</returns>
        public virtual bool GetSrcDstForLatestXML(out string src, out string dst, string deviceID = null)
        {
            // A null deviceID means the general catalog. Any other value, even an empty string, is
            // passed on as a device ID.
            if (deviceID == null)
            {
                src = this.DLSrcDstMakeHandler?.GetLatestXMLUrl();
                dst = this.DLSrcDstMakeHandler?.GetLatestFilePath();
            }
            else
            {
                src = this.DLSrcDstMakeHandler?.GetLatestXMLUrl(deviceID);
                dst = this.DLSrcDstMakeHandler?.GetLatestFilePath(deviceID);
            }

            if (string.IsNullOrEmpty(src)
                || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>Latests the XML parse.</summary>
        /// <param name="latestFilePath">The latest file path.</param>
        /// <param name="latestXMLInfo">The latest XML info.</param>
        /// <returns>Whether the procedu was successful or not.</returns>
        public virtual bool LatestXMLParse(string latestFilePath, out LatestXMLInfo latestXMLInfo)
        {
            // Only a null AppInfoList counts as a parse failure. An empty list still returns true.
            latestXMLInfo = new LatestXMLInfo(latestFilePath);
            if (latestXMLInfo?.AppInfoList == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>Gets the source and destination for sendDetails xml.</summary>
        /// <param name="src">The source.</param>
        /// <param name="dst">The destination.</param>
        /// <returns>Whether the process was successful or not</returns>
        public virtual bool GetSrcDstForSendDetailsXML(out string src, out string dst)
        {
            src = this.DLSrcDstMakeHandler?.GetSendDetailsXMLUrl();
            dst = this.DLSrcDstMakeHandler?.GetSendDetailsFilePath();

            if (string.IsNullOrEmpty(src)
                || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>SendDetailsXMLs the parse.</summary>
        /// <param name="sendDetailsFilePath">The sendDetails file path.</param>
        /// <param name="sendDetailsXMLInfo">The sendDetails XML info.</param>
        /// <returns>Whether the procedu was successful or not.</returns>
        public virtual bool SendDetailsXMLParse(string sendDetailsFilePath, out SendDetailsXMLInfo sendDetailsXMLInfo)
        {
            sendDetailsXMLInfo = new SendDetailsXMLInfo(sendDetailsFilePath);
            if (sendDetailsXMLInfo == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>Creates the app download information.</summary>
        /// <param name="latestXMLInfo">The latest XML info.</param>
        /// <returns>app download info list</returns>
        public List<IAppDownloadInfo> CreateAppDownloadInfo(LatestXMLInfo latestXMLInfo)
        {
            // Returns null when the catalog as a whole is rejected, and a list (possibly empty)
            // otherwise.
            if (latestXMLInfo == null)
            {
                return null;
            }

            var appDownloadInfoList = new List<IAppDownloadInfo>();
            // In every check below, a failing required app rejects the whole catalog, while a
            // failing optional app is just skipped. For example, with A optional and B required,
            // if A lacks a URL the result is [B]. If B lacks one, the result is null.
            foreach (IAppInfo appInfo in latestXMLInfo.AppInfoList)
            {
                // A null app entry or missing AppID rejects the whole catalog, even for an app
                // that is not required.
                if (appInfo?.AppID == null)
                {
                    return null;
                }

                bool isRequiredApp = this.XMLCheckHandler.IsRequiredApp(appInfo.AppID);
                // An app that is both ignored and required rejects the catalog rather than being
                // left out.
                if (this.XMLCheckHandler.IsIgnoreApp(appInfo.AppID))
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }

                    continue;
                }

                // AppCoverLang
                IAppInfoByLang appInfoByLang;
                if (this.GetTargetLangAppInfo(appInfo, out appInfoByLang) == false)
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }

                    continue;
                }

                // The OS check only runs once the language entry has OS data, so IsSupportOS never
                // receives a null SupportedOSInfo here.
                if (appInfoByLang?.AppCoverOS?.SupportedOSInfo == null)
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }

                    continue;
                }

                if (this.XMLCheckHandler.IsSupportOS(appInfoByLang?.AppCoverOS?.SupportedOSInfo) == false)
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }

                    continue;
                }

                if (string.IsNullOrEmpty(appInfoByLang.AppUrl))
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }

                    continue;
                }

                // A new list entry holds only the ID, the language-specific URL and the required
                // flag.
                var appDownloadInfo = new AppDownloadInfo() { AppID = appInfo.AppID, AppXMLURL = appInfoByLang.AppUrl, IsRequiredApp = isRequiredApp };
                appDownloadInfoList.Add(appDownloadInfo);
            }

            return appDownloadInfoList;
        }

        /// <summary>Gets the proxy information representing the credential of proxy server.</summary>
        /// <param name="proxyInfo">proxy information</param>
        public void GetProxyInfoFromOS(ref IProxyInfo proxyInfo)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException("proxyInfo");
            }

            string name = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();

            string identification;
            string password;
            // Credentials are copied only if a stored entry was read. Otherwise proxyInfo keeps
            // whatever it already held.
            if (this.cnwwapiWrapper.CnwwapiReadProxy(name, out identification, out password))
            {
                proxyInfo.Identification = identification;
                proxyInfo.Password = password;
            }
        }

        /// <summary>
        /// Gets the proxy information representing the credential of proxy server.
        /// </summary>
        /// <param name="proxyInfo">proxy information</param>
        /// <param name="isSave">save flag</param>
        /// <returns>UI input success flag.</returns>
        public bool GetProxyInfoFromUI(ref IProxyInfo proxyInfo, ref bool isSave)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException("proxyInfo");
            }

            string name = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();
            // Any stored credential under this name is deleted before the prompt. If the user
            // cancels, nothing stays stored for this name.
            this.cnwwapiWrapper.CnwwapiDeleteProxy(name);

            IntPtr hWnd = this.GetApplicationUniqueInfoHandler.GetWindowHandle();
            string title;
            string message;
            this.GetApplicationUniqueInfoHandler.GetProxyDialogMessages(out title, out message);
            // Both start as null. The native dialog receives them by ref and fills them in when
            // the user confirms.
            string identification=null;
            string password=null;
            // isSave passes in and out by ref, so the caller learns whether the user asked to
            // store the credentials. Storing them is left to SetProxyInfoToOS.
            if (this.cnwwapiWrapper.CnwwapiShowUIInputProxy(hWnd, title, message, out identification, out password, ref isSave))
            {
                proxyInfo.Identification = identification;
                proxyInfo.Password = password;
                return true;
            }

            return false;
        }

        /// <summary>Sets the proxy information representing the credential of proxy server.</summary>
        /// <param name="proxyInfo">The proxy information.</param>
		public void SetProxyInfoToOS(IProxyInfo proxyInfo)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException("proxyInfo");
            }

            string name = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();
            // Credentials are written under the same application proxy name used by the read and
            // delete calls.
            this.cnwwapiWrapper.CnwwapiWriteProxy(name, proxyInfo.Identification, proxyInfo.Password);
        }

        /// <summary>Executes the obtain file.</summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>Download result.</returns>
        public DownloadResult ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>Initializes file size count.</summary>
        public void InitializeFileSizeCount()
        {
            // The fields are written directly, bypassing the property setters, so the reset raises
            // no PropertyChanged. DlTotalFilesSize is an auto-property and never notifies.
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        /// <summary>Obtains the file.</summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>Download result.</returns>
        public virtual DownloadResult ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // Each call builds a new DownloadHandler, so HttpStateCode and the size events belong
            // to this download alone.
            IDownloadHandler downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            ((INotifyPropertyChanged)downloadHandler).PropertyChanged += this.DownloadHandler_PropertyChanged;
            // SetPropertyChanged and RemovePropertyChanged are paired around ExecuteDownload. This
            // service's PropertyChanged delegate is passed by ref for the duration of the
            // download.
            downloadHandler.SetPropertyChanged(ref this.PropertyChanged);
            var result = downloadHandler.ExecuteDownload(url, path, proxyInfo);
            downloadHandler.RemovePropertyChanged(ref this.PropertyChanged);

            // Only these results are recorded. Success and any other result leave the
            // dictionary unchanged.
            if (result == DownloadResult.TimeoutError || result == DownloadResult.OtherError)
            {
                // Add fail list
                this.LatestDlFailDictionary[url] = downloadHandler.HttpStateCode;
            }

            return result;
        }

        /// <summary>
        /// Gets the target application by language.
        /// </summary>
        /// <param name="appInfo">The application information.</param>
        /// <param name="appInfoByLang">The application information by language.</param>
        /// <returns>A flag indicating whether processed normally or not.</returns>
        private bool GetTargetLangAppInfo(IAppInfo appInfo, out IAppInfoByLang appInfoByLang)
        {
            bool result = false;
            appInfoByLang = null;
            // With no language list, no entry is picked and the app counts as not offered in a
            // usable language.
            if (appInfo?.AppCoverLang?.AppInfoListByLang == null)
            {
                return false;
            }

            // The first entry whose LangID is a target language wins at once. "EN" is only a
            // fallback. For example, with [EN, FR] and FR targeted, FR is returned. With [EN, DE]
            // and neither targeted, EN is returned.
            foreach (var targetLangAppInfo in appInfo.AppCoverLang.AppInfoListByLang)
            {
                if (this.XMLCheckHandler.IsTargetLangApp(targetLangAppInfo.LangID))
                {
                    appInfoByLang = targetLangAppInfo;
                    return true;
                }

                // If several entries are "EN", the last one scanned is kept. The comparison is
                // exact and case-sensitive.
                if (targetLangAppInfo.LangID == "EN")
                {
                    appInfoByLang = targetLangAppInfo;
                    result = true;
                }
            }

            return result;
        }

        /// <summary>Handles the PropertyChanged event of the Usecase control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IOnlineProcessUseCase usecase = sender as IOnlineProcessUseCase;

            // Only IsCanceled is mirrored from the use case. Senders that are not an
            // IOnlineProcessUseCase are ignored.
            if (usecase != null && e.PropertyName == "IsCanceled")
            {
                this.IsCanceled = usecase.IsCanceled;
            }
        }

        /// <summary>Handles the PropertyChanged event of the DownloadHandler control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var downloadHandler = sender as DownloadHandler;

            if (downloadHandler != null)
            {
                if (e.PropertyName == "NewlyDownloadedSize")
                {
                    // Sizes add up across every ObtainFile call until InitializeFileSizeCount
                    // clears them.
                    this.AlreadyDownloadSize += downloadHandler.NewlyDownloadedSize;
                }

                if (e.PropertyName == "DlTotalFileSize")
                {
                    // An unknown total (null) adds 0 but still counts as decided. For example,
                    // totals 300 and null give DlTotalFilesSize 300 and DLSizeDecisionCount 2.
                    this.DlTotalFilesSize += downloadHandler.DlTotalFileSize ?? default(ulong);
                    this.DLSizeDecisionCount += 1;
                }
            }
        }
    }
}
