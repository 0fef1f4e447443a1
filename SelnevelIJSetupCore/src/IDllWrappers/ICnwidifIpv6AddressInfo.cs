namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Information of IPv6 address.
    /// </summary>
    public interface ICnwidifIpv6AddressInfo
    {
        /// <summary>
        /// IPv6 address.
        /// </summary>
        string Ipv6AddressStr { get; set; }

        /// <summary>
        /// IPv6 prefix.
        /// </summary>
        uint Ipv6PrefixLength { get; set; }
    }
}
