namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// The credentials for the proxy server.
    /// </summary>
    public interface IProxyInfo
    {
        string Identification { get; set; }

        string Password { get; set; }
    }
}
