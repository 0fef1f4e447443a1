using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// The credentials for the proxy server.
    /// </summary>
    public class ProxyInfo : IProxyInfo
    {
        public string Identification { get; set; }

        public string Password { get; set; }
    }
}
