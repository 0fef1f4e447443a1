namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// IPv4 address information.
    /// </summary>
    public interface ICnwidifIpv4AddressInfo
    {
        /// <summary>
        /// IPv4 address.
        /// </summary>
        string Ipv4AddressStr { get; set; }

        /// <summary>
        /// IPv4 subnet mask.
        /// </summary>
        string Ipv4NetMaskAddressStr { get; set; }

        /// <summary>
        /// Use DHCP.
        /// </summary>
        bool IsDhcpv4Enable { get; set; }
    }
}
