/*
 * Opens a manual URL in the default browser through the cnwwapi wrapper. The constructor takes the
 * first ICnwwapiWrapper from the injected list and passes it through
 * LoggerFactory.CreateAutoLogger. OpenWebManualViaBrowser looks up the browser path, builds a
 * quoted command line and launches it. Each failure is logged and the method returns without
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Web manual operation service
    /// </summary>
    public class WebManualService : Common.Core.ModelBase.ServiceBase, IWebManualService
    {
        /// <summary>
        /// Cnwwapi library wrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// WebManualService constructor
        /// </summary>
        /// <param name="dllWrapperList">dll wrapper list</param>
        public WebManualService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // If the list holds no ICnwwapiWrapper, null is passed on, and OpenWebManualViaBrowser
            // checks this field for null.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Display the usage manual
        /// </summary>
        /// <param name="url">usage manual url</param>
        public void OpenWebManualViaBrowser(string url)
        {
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser cnwwapiWrapper is null.");
                return;
            }

            // get browser path
            string browserPath;
            if (!this.cnwwapiWrapper.CnwwapiGetDefaultBrowserPath(out browserPath))
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser BrowserPath is not found.");
                return;
            }

            // call CnwwapiCreateProcessUserAuthority
            string safeUrl = url?.Replace("\"", "%22");
            // Double quotes in the URL were percent-encoded just above, so the URL cannot close
            // its own quotes and split into extra arguments. For example, path C:\b.exe and URL
            // a"b give "C:\b.exe" "a%22b". A null URL gives an empty quoted argument.
            string cmdLine = string.Format(CultureInfo.InvariantCulture, "\"{0}\" \"{1}\"", browserPath, safeUrl);
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "OpenWebManualViaBrowser CreateProcess cmdLine: {0}.", cmdLine));
            uint processId;
            var result = this.cnwwapiWrapper.CnwwapiCreateProcessUserAuthority(cmdLine, null, out processId, 0);
            // A failed launch is only logged, so the caller is not told.
            if (result != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "OpenWebManualViaBrowser CreateProcessError: {0}.", result));
            }
        }
    }
}
