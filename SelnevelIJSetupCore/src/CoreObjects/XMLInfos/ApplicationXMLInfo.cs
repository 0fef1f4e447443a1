using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using static Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.XMLInfoReader;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// An app's application XML, read from the file given:
    /// <code>
    /// &lt;Application&gt;
    ///   &lt;RecordInfo&gt;
    ///     &lt;RecordVer&gt;1.2.0&lt;/RecordVer&gt;
    ///     &lt;TargetInfo&gt;&lt;TargetModel&gt;all&lt;/TargetModel&gt;&lt;/TargetInfo&gt;
    ///     &lt;CoverOSInfo&gt;Windows10&lt;/CoverOSInfo&gt;
    ///     &lt;DownloadInfo&gt;&lt;ID&gt;full&lt;/ID&gt;&lt;URL&gt;http://.../app.zip&lt;/URL&gt;&lt;/DownloadInfo&gt;
    ///   &lt;/RecordInfo&gt;
    /// &lt;/Application&gt;
    /// </code>
    /// </summary>
    public class ApplicationXMLInfo
    {
        /// <summary>
        /// Reads the file; RecordInfoList stays null when it cannot be read.
        /// </summary>
        public ApplicationXMLInfo(string appXMLFilePath)
        {
            var root = Load(appXMLFilePath);
            // Null means the file could not be read. A readable file with no RecordInfo gives an
            // empty list.
            RecordInfoList = root == null ? null : Children(root, "RecordInfo").Select(e => (IRecordInfo)new RecordInfo(e)).ToList();
        }

        public List<IRecordInfo> RecordInfoList { get; }

        private sealed class RecordInfo : IRecordInfo
        {
            public RecordInfo(XElement e)
            {
                RecordVer = Text(e, "RecordVer");
                // Each TargetInfo holds every TargetModel text it contains, and TargetInfo itself
                // may repeat.
                TargetInfoList = Children(e, "TargetInfo").Select(t => (ITargetInfo)new TargetInfo(t)).ToList();
                // One entry for each CoverOSInfo element, in file order.
                CoverOSInfoList = Texts(e, "CoverOSInfo");
                DownloadInfoList = Children(e, "DownloadInfo").Select(d => (IDownloadInfo)new DownloadInfo(d)).ToList();
            }

            public string RecordVer { get; }

            public List<ITargetInfo> TargetInfoList { get; }

            public List<string> CoverOSInfoList { get; }

            public List<IDownloadInfo> DownloadInfoList { get; }
        }

        private sealed class TargetInfo : ITargetInfo
        {
            public TargetInfo(XElement e)
            {
                TargetModel = Texts(e, "TargetModel");
            }

            public List<string> TargetModel { get; }
        }

        private sealed class DownloadInfo : IDownloadInfo
        {
            public DownloadInfo(XElement e)
            {
                ID = Text(e, "ID");
                URL = Text(e, "URL");
            }

            public string ID { get; }

            public string URL { get; }
        }
    }
}
