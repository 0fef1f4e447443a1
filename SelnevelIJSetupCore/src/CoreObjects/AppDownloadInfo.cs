using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// An app of the online catalogue and how far its download has come.
    /// </summary>
    public class AppDownloadInfo : IAppDownloadInfo
    {
        public string AppID { get; set; }

        public string AppXMLURL { get; set; }

        public bool IsRequiredApp { get; set; }

        public string AppXMLFullPath { get; set; }

        public string AppVer { get; set; }

        public string AppModuleURL { get; set; }

        public string AppModuleFullPath { get; set; }

        public string AppModuleUnZipFullPath { get; set; }

        public AppDLProcessStep AppDLProcessStep { get; set; }
    }

    /// <summary>
    /// What an online catalogue download gave, kept to be used again.
    /// </summary>
    public class ReuseDLInfo : IReuseDLInfo
    {
        public string LatestFullPath { get; set; }

        public ILatestXMLInfo LatestXMLInfo { get; set; }

        public List<IAppDownloadInfo> AppDownloadList { get; set; }
    }
}
