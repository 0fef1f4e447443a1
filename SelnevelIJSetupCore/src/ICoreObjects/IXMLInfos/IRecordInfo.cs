using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos
{
    /// <summary>
    /// A release of an app in its application XML.
    /// </summary>
    public interface IRecordInfo
    {
        string RecordVer { get; }

        List<ITargetInfo> TargetInfoList { get; }

        List<string> CoverOSInfoList { get; }

        List<IDownloadInfo> DownloadInfoList { get; }
    }

    /// <summary>
    /// The printer models a release is for ("all" for every model).
    /// </summary>
    public interface ITargetInfo
    {
        List<string> TargetModel { get; }
    }

    /// <summary>
    /// A file of a release.
    /// </summary>
    public interface IDownloadInfo
    {
        string ID { get; }

        string URL { get; }
    }
}
