using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos
{
    /// <summary>
    /// The online catalogue (latest XML): the apps on offer and the setup's own steps.
    /// </summary>
    public interface ILatestXMLInfo
    {
        /// <summary>
        /// Null when the file could not be read.
        /// </summary>
        List<IAppInfo> AppInfoList { get; }

        IMSetupInfo MSetupInfo { get; }
    }

    /// <summary>
    /// The setup's own part of the catalogue.
    /// </summary>
    public interface IMSetupInfo
    {
        List<IStepInfo> StepList { get; }
    }

    /// <summary>
    /// A step of the setup and its parameter.
    /// </summary>
    public interface IStepInfo
    {
        string StepNumber { get; }

        string Parameter { get; }
    }

    /// <summary>
    /// An app of the catalogue.
    /// </summary>
    public interface IAppInfo
    {
        string AppID { get; }

        IAppCoverLang AppCoverLang { get; }
    }

    /// <summary>
    /// The languages an app is offered in.
    /// </summary>
    public interface IAppCoverLang
    {
        List<IAppInfoByLang> AppInfoListByLang { get; }
    }

    /// <summary>
    /// An app in one language: where its XML is and which systems it supports.
    /// </summary>
    public interface IAppInfoByLang
    {
        string LangID { get; }

        string AppUrl { get; }

        IAppCoverOS AppCoverOS { get; }
    }

    /// <summary>
    /// The systems an app supports.
    /// </summary>
    public interface IAppCoverOS
    {
        List<string> SupportedOSInfo { get; }
    }
}
