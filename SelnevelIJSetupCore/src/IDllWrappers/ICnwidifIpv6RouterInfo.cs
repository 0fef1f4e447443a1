namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Information of IPv6 router.
    /// </summary>
    public interface ICnwidifIpv6RouterInfo
    {
        /// <summary>
        /// IPv6 router address.
        /// </summary>
        string Ipv6RouterAddressStr { get; set; }
    }
}
