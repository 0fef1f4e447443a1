using System.ComponentModel;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// Downloads one file. PropertyChanged tells NewlyDownloadedSize (bytes since the last report) and
    /// DlTotalFileSize (once known).
    /// </summary>
    public interface IDownloadHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// The HTTP status of the last download.
        /// </summary>
        uint HttpStateCode { get; }

        ulong NewlyDownloadedSize { get; }

        ulong? DlTotalFileSize { get; }

        DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo);

        /// <summary>
        /// Listens to the owner's PropertyChanged, so that its IsCanceled cancels the download.
        /// </summary>
        void SetPropertyChanged(ref PropertyChangedEventHandler ownerPropertyChanged);

        void RemovePropertyChanged(ref PropertyChangedEventHandler ownerPropertyChanged);
    }
}
