using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Network interface information.
    /// </summary>
    public interface ICnwidifIfInfo
    {
        /// <summary>
        /// Interface index.
        /// </summary>
        uint IfIndex { get; set; }

        /// <summary>
        /// MAC address.
        /// </summary>
        string MacAddressStr { get; set; }

        /// <summary>
        /// Interface can be used.
        /// </summary>
        bool IsEnable { get; set; }

        /// <summary>
        /// IPv4 address can be used.
        /// </summary>
        bool IsIpv4Enable { get; set; }

        /// <summary>
        /// DHCP can be used.
        /// </summary>
        bool IsDhcpv4Enable { get; set; }

        /// <summary>
        /// Count of IPv4 address.
        /// </summary>
        uint Ipv4AddressCount { get; set; }

        /// <summary>
        /// List of IPv4 address.
        /// </summary>
        List<ICnwidifIpv4AddressInfo> Ipv4AddressList { get; }

        /// <summary>
        /// Count of IPv4 router.
        /// </summary>
        uint Ipv4RouterCount { get; set; }

        /// <summary>
        /// List of IPv4 router.
        /// </summary>
        List<ICnwidifIpv4RouterInfo> Ipv4RouterList { get; }

        /// <summary>
        /// IPv6 address can be used.
        /// </summary>
        bool IsIpv6Enable { get; set; }

        /// <summary>
        /// Count of IPv6 address.
        /// </summary>
        uint Ipv6AddressCount { get; set; }

        /// <summary>
        /// List of IPv6 address.
        /// </summary>
        List<ICnwidifIpv6AddressInfo> Ipv6AddressList { get; }

        /// <summary>
        /// Count of IPv6 router.
        /// </summary>
        uint Ipv6RouterCount { get; set; }

        /// <summary>
        /// List of IPv6 router.
        /// </summary>
        List<ICnwidifIpv6RouterInfo> Ipv6RouterList { get; }

        /// <summary>
        /// The interface is wireless LAN.
        /// </summary>
        bool IsWlan { get; set; }

        /// <summary>
        /// The interface is powered ON(use only the interface is wireless LAN).
        /// </summary>
        bool IsPowerOnWlan { get; set; }

        /// <summary>
        /// The interface is connecting(use only the interface is wireless LAN).
        /// </summary>
        bool IsConnectWlan { get; set; }

        /// <summary>
        /// The SSID of connecting AP(use only the interface is wireless LAN).
        /// </summary>
        string ConnectSsidStr { get; set; }

        /// <summary>
        /// The channel number of connecting AP(use only the interface is wireless LAN).
        /// </summary>
        uint ConnectChannel { get; set; }

        /// <summary>
        /// The interface is bluetooth.
        /// </summary>
        bool IsBluetooth { get; set; }
    }
}
