using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// Downloads one file through cnwhdl, reporting its progress and taking its owner's cancel.
    /// </summary>
    public class DownloadHandler : IDownloadHandler
    {
        /// <summary>
        /// WINHTTP_FLAG_SECURE_PROTOCOL_TLS1_2
        /// </summary>
        private const ulong SecureProtocolTls12 = 0x800;

        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private readonly IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler;
        private readonly object syncObject = new object();
        /// <summary>
        /// Guarded by syncObject so that a cancel from the owner never uses an instance that is
        /// being destroyed; zero outside a download.
        /// </summary>
        private nint instance;
        private bool isCanceled;
        private bool isTotalSizeReported;
        private ulong reportedSize;
        private CnwhdlDownloadState state;

        public DownloadHandler(ICnwhdlWrapper cnwhdlWrapper, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.cnwhdlWrapper = cnwhdlWrapper;
            this.getApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public uint HttpStateCode { get; private set; }

        public ulong NewlyDownloadedSize { get; private set; }

        public ulong? DlTotalFileSize { get; private set; }

        /// <summary>
        /// Downloads url to path (whose folder must exist), with the proxy credentials when given.
        /// </summary>
        public DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo)
        {
            // A relative path is resolved against the current directory; a missing folder fails
            // here instead of inside the download.
            if (cnwhdlWrapper == null || string.IsNullOrEmpty(url) || string.IsNullOrEmpty(path) || !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path))))
            {
                CrossModelHandler.TraceLog($"Cannot download {url} to {path}");
                return DownloadResult.OtherError;
            }

            lock (syncObject)
            {
                // isCanceled is never reset, so once cancelled, this handler returns Cancel for
                // every later call.
                if (isCanceled)
                {
                    return DownloadResult.Cancel;
                }

                instance = cnwhdlWrapper.CreateInstance();
            }

            if (instance == 0)
            {
                return DownloadResult.OtherError;
            }

            try
            {
                // A failure of any step leaves error set and skips the steps after it.
                var error = cnwhdlWrapper.SetSecureProtocol(instance, SecureProtocolTls12);
                // Proxy credentials are set only when an identification is given; the password
                // alone is ignored.
                if (error == CnwhdlError.None && !string.IsNullOrEmpty(proxyInfo?.Identification))
                {
                    error = cnwhdlWrapper.SetCredential(instance, proxyInfo.Identification, proxyInfo.Password);
                }

                // StartDownload returns when the download has ended.
                if (error == CnwhdlError.None)
                {
                    error = cnwhdlWrapper.StartDownload(instance, getApplicationUniqueInfoHandler?.GetApplicationProxyName(), url, path, OnDownloadStateChanged);
                }

                // If no total size arrived during the download, this reports it as unknown. The
                // flag is never reset, so this happens once for each handler.
                ReportTotalSize(null);
                return GetResult(error);
            }
            finally
            {
                lock (syncObject)
                {
                    // Destroyed under the lock, so a cancel afterwards sees zero and does not call
                    // into the destroyed instance.
                    cnwhdlWrapper.DestroyInstance(instance);
                    instance = 0;
                }
            }
        }

        public void SetPropertyChanged(ref PropertyChangedEventHandler ownerPropertyChanged)
        {
            // Passed by ref so the handler is added to the owner's own event field rather than to
            // a copy.
            ownerPropertyChanged += OnOwnerPropertyChanged;
        }

        public void RemovePropertyChanged(ref PropertyChangedEventHandler ownerPropertyChanged)
        {
            ownerPropertyChanged -= OnOwnerPropertyChanged;
        }

        private DownloadResult GetResult(CnwhdlError error)
        {
            // A cancel from either side wins over any error or HTTP code.
            if (isCanceled || error == CnwhdlError.Cancelled || state == CnwhdlDownloadState.Cancelled)
            {
                return DownloadResult.Cancel;
            }

            // All three must hold: no error, a completed state and a 2xx code; for example, a 304
            // gives OtherError.
            if (error == CnwhdlError.None && state == CnwhdlDownloadState.Completed && HttpStateCode >= 200 && HttpStateCode < 300)
            {
                return DownloadResult.Success;
            }

            CrossModelHandler.TraceLog($"Download failed: {error}, {state}, HTTP {HttpStateCode}");
            switch (HttpStateCode)
            {
                case 407:
                    return DownloadResult.ProxyError;
                case 408:
                case 504:
                    return DownloadResult.TimeoutError;
                default:
                    return DownloadResult.OtherError;
            }
        }

        private void OnDownloadStateChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the last state info of a batch is used.
            var info = e.NewItems?.OfType<ICnwhdlDownloadStateInfo>().LastOrDefault();
            if (info == null)
            {
                return;
            }

            state = info.DownloadState;
            HttpStateCode = info.HttpStateCode;
            // A total of zero means it is not known yet, so nothing is reported.
            if (info.TotalSize > 0)
            {
                ReportTotalSize(info.TotalSize);
            }

            // Reports only the growth since the last report; for example, 300 after 100 reports
            // 200. Sizes that did not grow are ignored.
            if (info.CurrentSize > reportedSize)
            {
                NewlyDownloadedSize = info.CurrentSize - reportedSize;
                reportedSize = info.CurrentSize;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NewlyDownloadedSize)));
            }
        }

        /// <summary>
        /// Reports the total size once: when it becomes known, or as unknown (null) at the end.
        /// </summary>
        private void ReportTotalSize(ulong? totalSize)
        {
            if (isTotalSizeReported)
            {
                return;
            }

            isTotalSizeReported = true;
            DlTotalFileSize = totalSize;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DlTotalFileSize)));
        }

        private void OnOwnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to IsCanceled becoming true, on either kind of owner service.
            if (e.PropertyName != nameof(ILatestProcessService.IsCanceled)
                || ((sender as ILatestProcessService)?.IsCanceled ?? (sender as IApplicationDLProcessService)?.IsCanceled) != true)
            {
                return;
            }

            lock (syncObject)
            {
                isCanceled = true;
                // Outside a download only the flag is set, and the next ExecuteDownload returns
                // Cancel.
                if (instance != 0)
                {
                    cnwhdlWrapper.CancelDownload(instance);
                }
            }
        }
    }
}
