using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// Where the setup's downloads come from and go to: the catalogue (latest XML), the send-details XML, the
    /// apps' XML and modules and the SmartGS contents, each in its folder under the download folder.
    /// URLs on the placeholder hosts (*.example) go to the content server named by the environment variable
    /// SELNEVEL_CONTENT_SERVER (e.g. http://127.0.0.1:8080) when it is set.
    /// </summary>
    public class MSetupDLSrcDstMakeHandler : IDLSrcDstMakeHandler
    {
        /// <summary>The environment variable naming the content server that replaces the placeholder hosts.</summary>
        public const string ContentServerVariable = "SELNEVEL_CONTENT_SERVER";

        private const string LatestXmlFileName = "cd_comp.xml";

        /// <summary>The folders the handlers made, deleted by <see cref="DeleteDLFile"/>.</summary>
        private static readonly List<string> createdFolders = new List<string>();

        private readonly string latestFolder;
        private readonly string sendDetailsFolder;
        private readonly string appXmlFolder;
        private readonly string appModuleFolder;
        private readonly string smartGSFolder;
        private readonly string commonLatestXmlUrl;
        private readonly string modelLatestXmlUrl;
        private readonly string sendDetailsXmlUrl;
        private readonly string smartGSContentsUrl;
        private readonly string langID;
        private readonly string residence;

        /// <param name="downloadFolder">The folder the download folders are made in.</param>
        /// <param name="latestFolderName">Folder of the catalogue XML.</param>
        /// <param name="sendDetailsFolderName">Folder of the send-details XML.</param>
        /// <param name="appXmlFolderName">Folder of the apps' XML.</param>
        /// <param name="appModuleFolderName">Folder of the apps' modules.</param>
        /// <param name="smartGSFolderName">Folder of the SmartGS contents.</param>
        /// <param name="commonLatestXmlUrl">URL of the common catalogue.</param>
        /// <param name="modelLatestXmlUrl">URL of a model's catalogue ({0}: the model name).</param>
        /// <param name="sendDetailsXmlUrl">URL of the send-details XML.</param>
        /// <param name="smartGSContentsUrl">URL of the SmartGS contents ({0} device, {1} OS version, {2} language, {3} residence).</param>
        /// <param name="langID">The user's language.</param>
        /// <param name="residence">The user's residence.</param>
        public MSetupDLSrcDstMakeHandler(string downloadFolder, string latestFolderName, string sendDetailsFolderName, string appXmlFolderName,
            string appModuleFolderName, string smartGSFolderName, string commonLatestXmlUrl, string modelLatestXmlUrl, string sendDetailsXmlUrl,
            string smartGSContentsUrl, string langID, string residence)
        {
            this.latestFolder = Path.Combine(downloadFolder, latestFolderName);
            this.sendDetailsFolder = Path.Combine(downloadFolder, sendDetailsFolderName);
            this.appXmlFolder = Path.Combine(downloadFolder, appXmlFolderName);
            this.appModuleFolder = Path.Combine(downloadFolder, appModuleFolderName);
            this.smartGSFolder = Path.Combine(downloadFolder, smartGSFolderName);
            this.commonLatestXmlUrl = commonLatestXmlUrl;
            this.modelLatestXmlUrl = modelLatestXmlUrl;
            this.sendDetailsXmlUrl = sendDetailsXmlUrl;
            this.smartGSContentsUrl = smartGSContentsUrl;
            this.langID = langID;
            this.residence = residence;
        }

        /// <summary>
        /// Deletes the download folders made by the handlers, with what was downloaded.
        /// </summary>
        public static void DeleteDLFile()
        {
            lock (createdFolders)
            {
                foreach (var folder in createdFolders.Where(Directory.Exists))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                    }
                    catch (IOException)
                    {
                        // A file still in use stays; the folder is tried again at the next end.
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }

                createdFolders.Clear();
            }
        }

        public bool CreateLatestFolder() => CreateFolder(this.latestFolder);

        public bool CreateSendDetailsFolder() => CreateFolder(this.sendDetailsFolder);

        public bool CreateAppXMLDLFolder() => CreateFolder(this.appXmlFolder);

        public bool CreateAppModuleDLFolder() => CreateFolder(this.appModuleFolder);

        public bool CreateSmartGSDLFolder() => CreateFolder(this.smartGSFolder);

        /// <summary>
        /// A new empty folder beside the archive, named as the archive without its extension.
        /// </summary>
        public string CreateUnZipFolder(string zipFilePath)
        {
            if (string.IsNullOrEmpty(zipFilePath))
            {
                return null;
            }

            var folder = Path.Combine(Path.GetDirectoryName(zipFilePath), Path.GetFileNameWithoutExtension(zipFilePath));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }

            return CreateFolder(folder) ? folder : null;
        }

        public string GetLatestXMLUrl() => ToContentServer(this.commonLatestXmlUrl);

        public string GetLatestXMLUrl(string deviceID) => ToContentServer(Format(this.modelLatestXmlUrl, Uri.EscapeDataString(ModelName(deviceID))));

        public string GetLatestFilePath() => Path.Combine(this.latestFolder, LatestXmlFileName);

        public string GetLatestFilePath(string deviceID) => Path.Combine(this.latestFolder, FileNamePart(deviceID) + "_" + LatestXmlFileName);

        public string GetSendDetailsXMLUrl() => ToContentServer(this.sendDetailsXmlUrl);

        public string GetSendDetailsFilePath() => Path.Combine(this.sendDetailsFolder, "version.xml");

        public string GetAppXMLFilePath(string appID) => Path.Combine(this.appXmlFolder, appID + ".xml");

        public string GetAppXMLFilePath(string deviceID, string appID) => Path.Combine(this.appXmlFolder, FileNamePart(deviceID) + "_" + appID + ".xml");

        public string GetAppModuleFilePath(string appID) => Path.Combine(this.appModuleFolder, appID + ".zip");

        public string GetAppModuleFilePath(string deviceID, string appID) => Path.Combine(this.appModuleFolder, FileNamePart(deviceID) + "_" + appID + ".zip");

        /// <summary>
        /// The contents of the printer: the device is its PDR, or its model name while the PDR is unknown; the
        /// system is the major version Windows gives whatever the program's manifest (e.g. 10).
        /// </summary>
        public string GetSmartGSContentsUrl(string deviceID, string pdr)
        {
            var device = string.IsNullOrEmpty(pdr) ? ModelName(deviceID) : pdr;
            return ToContentServer(Format(this.smartGSContentsUrl, Uri.EscapeDataString(device ?? string.Empty), MSetupXMLCheckHandler.WindowsVersion()?.Major, this.langID, this.residence));
        }

        public string GetSmartGSFilePath() => Path.Combine(this.smartGSFolder, "SmartGS.zip");

        /// <summary>
        /// The URL with a placeholder host (*.example) moved to the content server of SELNEVEL_CONTENT_SERVER.
        /// </summary>
        internal static string ToContentServer(string url)
        {
            var server = Environment.GetEnvironmentVariable(ContentServerVariable);
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out var uri) || !uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
            {
                return url;
            }

            var target = new Uri(server);
            return new UriBuilder(uri) { Scheme = target.Scheme, Host = target.Host, Port = target.Port }.Uri.AbsoluteUri;
        }

        private static bool CreateFolder(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            lock (createdFolders)
            {
                if (!createdFolders.Contains(folder))
                {
                    createdFolders.Add(folder);
                }
            }

            return true;
        }

        private static string Format(string format, params object[] args) => string.Format(CultureInfo.InvariantCulture, format ?? string.Empty, args);

        /// <summary>
        /// The model name (MDL tag) of a device ID, or the device ID itself when it has none.
        /// </summary>
        private static string ModelName(string deviceID)
        {
            var tag = (deviceID ?? string.Empty).Split(';').Select(t => t.Trim()).FirstOrDefault(t => t.StartsWith("MDL:", StringComparison.Ordinal));
            return tag?.Substring(4) ?? deviceID ?? string.Empty;
        }

        private static string FileNamePart(string deviceID)
        {
            return string.Concat(ModelName(deviceID).Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ' ' ? '_' : c));
        }
    }
}
