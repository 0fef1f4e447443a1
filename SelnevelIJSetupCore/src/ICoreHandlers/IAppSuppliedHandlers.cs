using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// The app's rules for the online catalogue: which apps it needs or ignores, and which languages and
    /// systems it takes.
    /// </summary>
    public interface IXMLCheckHandler
    {
        bool IsRequiredApp(string appID);

        bool IsIgnoreApp(string appID);

        bool IsTargetLangApp(string langID);

        /// <summary>
        /// Whether this PC's system is among those of a catalogue entry.
        /// </summary>
        bool IsSupportOS(List<string> supportedOSInfo);
    }

    /// <summary>
    /// The app's download sources and destinations.
    /// </summary>
    public interface IDLSrcDstMakeHandler
    {
        bool CreateLatestFolder();

        bool CreateSendDetailsFolder();

        bool CreateAppXMLDLFolder();

        bool CreateAppModuleDLFolder();

        bool CreateSmartGSDLFolder();

        /// <summary>
        /// A new folder to unpack the archive into, or null.
        /// </summary>
        string CreateUnZipFolder(string zipFilePath);

        string GetLatestXMLUrl();

        string GetLatestXMLUrl(string deviceID);

        string GetLatestFilePath();

        string GetLatestFilePath(string deviceID);

        string GetSendDetailsXMLUrl();

        string GetSendDetailsFilePath();

        string GetAppXMLFilePath(string appID);

        string GetAppXMLFilePath(string deviceID, string appID);

        string GetAppModuleFilePath(string appID);

        string GetAppModuleFilePath(string deviceID, string appID);

        string GetSmartGSContentsUrl(string deviceID, string pdr);

        string GetSmartGSFilePath();
    }

    /// <summary>
    /// What the download needs of the app: its proxy credential name and the proxy dialog's owner and texts.
    /// </summary>
    public interface IGetApplicationUniqueInfoHandler
    {
        string GetApplicationProxyName();

        IntPtr GetWindowHandle();

        void GetProxyDialogMessages(out string title, out string message);
    }
}
