using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using CommonConstants = Selnevel.IJ.Setup.Core.Properties.CoreConstants;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Downloads the guide content archive, unpacks it, and reads the language-specific XML from
    /// it.
    /// </summary>
    public class SmartGSDLProcessService : ServiceBase, ISmartGSDLProcessService
    {
        /// <summary>
        ///   Gets the DlFailDictionary
        /// </summary>
        public Dictionary<string, uint> SmartGsDlFailDictionary { get; set; } = new Dictionary<string, uint>();

        private readonly ICnwhdlWrapper cnwhdlWrapper;

        /// <summary>
        /// Only the first ICnwhdlWrapper in the list is used, wrapped for automatic logging.
        /// </summary>
        public SmartGSDLProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }

        /// <summary>
        ///   Gets or sets the DLSrcDstMakeHandler
        /// </summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }
        
        /// <summary>Gets or sets the application unique info handler.</summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        /// <summary>Initializes the specified download source make handler.</summary>
        /// <param name="dLSrcDstMakeHandler">The download source make handler.</param>
        /// <param name="getApplicationUniqueInfoHandler">The application unique key name handler.</param>
        public void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        /// <summary>
        ///  Create the folder for SmartGS
        /// </summary>
        /// <returns>Whether the process was successful or not</returns>
        public bool CreatSmartGSDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateSmartGSDLFolder() == true;
        }

        /// <summary>
        /// Executes the obtain file.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>DL result.</returns>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// Gets the source and destination for smartGS.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <param name="dst">The destination.</param>
        /// <param name="deviceID">device ID</param>
        /// <param name="pdr">PDR</param>
        /// <returns>Whether the process was successful or not</returns>
        public virtual bool GetSrcDstForSmartGS(out string src, out string dst, string deviceID, string pdr)
        {
            // The URL depends on both deviceID and pdr. The local file path does not, so every
            // download goes to the same path.
            src = this.DLSrcDstMakeHandler?.GetSmartGSContentsUrl(deviceID,pdr);
            dst = this.DLSrcDstMakeHandler?.GetSmartGSFilePath();

            if (string.IsNullOrEmpty(src)
                || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Smarts the GSXML parse.
        /// </summary>
        /// <param name="unZipSmartGSFolderPath">Un zip smartGS folder path.</param>
        /// <param name="langID">langID</param>
        /// <returns>
        /// Whether the procedu was successful or not.
        /// </returns>
        public ISmartGSContentsXMLInfo SmartGSXMLParse(string unZipSmartGSFolderPath,string langID)
        {
            SmartGSXmlParse parse = new SmartGSXmlParse();
            // The language ID is placed into the constant relative-path pattern. The invariant
            // culture keeps the result independent of the user's locale.
            string smartGSXMLFileFullPath = string.Format(
                CultureInfo.InvariantCulture,
                CommonConstants.StringXMLRelativePathBase,
                langID);

            return parse.ParseSmartGSXml(unZipSmartGSFolderPath, smartGSXMLFileFullPath);
        }

        /// <summary>
        /// UN zip smartGS zip file
        /// </summary>
        /// <param name="smartGSZipFilePath">SmartGs Zip File Path.</param>
        /// <returns>Un zip smartGS folder path.</returns>
        public string ExecuteSmartGSUnZip(string smartGSZipFilePath)
        {
            if (!File.Exists(smartGSZipFilePath))
            {
                return null;
            }

            // The unzip folder is derived from the zip path by the handler, and the archive is
            // extracted into it.
            string unZipFolderPath = this.DLSrcDstMakeHandler.CreateUnZipFolder(smartGSZipFilePath);
            try
            {
                // ExtractToDirectory throws if a file it would write already exists. Every
                // exception is turned into null, and files already extracted stay on disk.
                ZipFile.ExtractToDirectory(smartGSZipFilePath, unZipFolderPath);
            }
            catch (Exception)
            {
                return null;
            }

            // Only top-level directories count, so loose files beside them are ignored.
            string[] directories = Directory.GetDirectories(unZipFolderPath);
            // The archive must contain exactly one top-level directory. Zero or several make this
            // return null.
            if (directories.Length != 1)
            {
                return null;
            }

            return directories[0];
        }

        /// <summary>Obtains the file.</summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>Download result.</returns>
        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            IDownloadHandler downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            var downloadResult = downloadHandler.ExecuteDownload(url, path, proxyInfo);
            // Any result other than Success returns false, but only the results below are
            // recorded as failures.
            if (downloadResult == Properties.DownloadResult.Success)
            {
                return true;
            }

            if (downloadResult == Properties.DownloadResult.TimeoutError
                || downloadResult == Properties.DownloadResult.OtherError)
            {
                // Add fail list
                this.SmartGsDlFailDictionary[url] = downloadHandler.HttpStateCode;
            }

            return false;
        }
    }
}
