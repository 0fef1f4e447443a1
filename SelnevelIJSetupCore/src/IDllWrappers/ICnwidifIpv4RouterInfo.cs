namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// IPv4 router information.
    /// </summary>
    public interface ICnwidifIpv4RouterInfo
    {
        /// <summary>
        /// IPv4 router address.
        /// </summary>
        string Ipv4RouterAddressStr { get; set; }

        /// <summary>
        /// Use DHCP.
        /// </summary>
        bool IsDhcpv4Enable { get; set; }
    }
}
