namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// IP address information.
    /// </summary>
    public interface ICnwidcsIpAddressInfo
    {
        /// <summary>
        /// Host IP address.
        /// </summary>
        string HostAddrSrt { get; }

        /// <summary>
        /// Sending IP address.
        /// </summary>
        string SendAddrSrt { get; }

        /// <summary>
        /// Host NIC index.
        /// </summary>
        uint HostNicIndex { get; }
    }
}
