using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// An app of the online catalogue and how far its download has come.
    /// </summary>
    public interface IAppDownloadInfo
    {
        string AppID { get; set; }

        /// <summary>
        /// The URL of the app's XML.
        /// </summary>
        string AppXMLURL { get; set; }

        bool IsRequiredApp { get; set; }

        string AppXMLFullPath { get; set; }

        string AppVer { get; set; }

        string AppModuleURL { get; set; }

        string AppModuleFullPath { get; set; }

        string AppModuleUnZipFullPath { get; set; }

        AppDLProcessStep AppDLProcessStep { get; set; }
    }

    /// <summary>
    /// What an online catalogue download gave, kept to be used again.
    /// </summary>
    public interface IReuseDLInfo
    {
        string LatestFullPath { get; set; }

        ILatestXMLInfo LatestXMLInfo { get; set; }

        List<IAppDownloadInfo> AppDownloadList { get; set; }
    }
}
