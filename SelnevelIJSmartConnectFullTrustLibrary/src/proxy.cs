using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// The system's proxy settings, which the packaged app needs for the proxy user name and
    /// password it hands on (for example to EISRegistration).
    /// </summary>
    public class proxy : ILibraryContext
    {
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "GetProxy":
                    ret = this.GetProxy(param);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The proxy the system uses for "URL", or an empty string when the URL is reached
        /// directly (or cannot be read).
        /// </summary>
        private string GetProxy(object param)
        {
            try
            {
                var input = param as Dictionary<string, object>;
                var url = new Uri(input["URL"] as string);
                IWebProxy systemProxy = WebRequest.GetSystemWebProxy();
                string proxyUrl = systemProxy.IsBypassed(url) ? string.Empty : systemProxy.GetProxy(url).AbsoluteUri;
                // GetProxy gives the URL itself back when no proxy is set.
                if (proxyUrl == url.AbsoluteUri)
                {
                    proxyUrl = string.Empty;
                }
                FullTrustTrace.TraceInfo($"proxy for {url}: {proxyUrl}");
                return proxyUrl;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return string.Empty;
            }
        }
    }
}
