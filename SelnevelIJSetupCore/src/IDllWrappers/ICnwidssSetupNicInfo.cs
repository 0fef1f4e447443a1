namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Netcard information object.
    /// </summary>
    public interface ICnwidssSetupNicInfo
    {
        /// <summary>
        /// Friendly name.
        /// </summary>
        string FriendlyName { get; set; }

        /// <summary>
        /// Netcard index.
        /// </summary>
        int NicIndex { get; set; }

        /// <summary>
        /// MAC address string.
        /// </summary>
        string MacAddressStr { get; set; }

        /// <summary>
        /// IPv4 dhcp boolean.
        /// </summary>
        bool Isv4Dhcp { get; set; }

        /// <summary>
        /// IPv4 preferred.
        /// </summary>
        bool IsV4Preferred { get; set; }

        /// <summary>
        /// IPv4 address string.
        /// </summary>
        string Ipv4AddressStr { get; set; }

        /// <summary>
        /// IPv4 subnet string.
        /// </summary>
        string Ipv4NetMaskAddressStr { get; set; }

        /// <summary>
        /// IPv4 router string.
        /// </summary>
        string Ipv4RouterAddressStr { get; set; }

        /// <summary>
        /// IPv4 DNS server string.
        /// </summary>
        string Ipv4DnsAddressStr { get; set; }

        /// <summary>
        /// IPv4 WINS primary address string.
        /// </summary>
        string Ipv4PrimaryWinsAddressStr { get; set; }

        /// <summary>
        /// IPv4 WINS secondary address string.
        /// </summary>
        string Ipv4SecondaryWinsAddressStr { get; set; }

        /// <summary>
        /// IPv6 preferred.
        /// </summary>
        bool IsV6Preferred { get; set; }

        /// <summary>
        /// IPv6 address string.
        /// </summary>
        string Ipv6AddressStr { get; set; }

        /// <summary>
        /// IPv6 manual address string.
        /// </summary>
        string Ipv6ManualAddressStr { get; set; }

        /// <summary>
        /// IPv6 manual prefix length.
        /// </summary>
        int Ipv6ManualPrefixLength { get; set; }

        /// <summary>
        /// IPv6 stateful address string.
        /// </summary>
        string Ipv6StatefulAddressStr { get; set; }

        /// <summary>
        /// IPv6 stateless address string.
        /// </summary>
        string Ipv6StatelessAddressStr { get; set; }

        /// <summary>
        /// IPv6 TEMP address string.
        /// </summary>
        string Ipv6TemporaryAddressStr { get; set; }

        /// <summary>
        /// IPv6 linklocal address string.
        /// </summary>
        string Ipv6LinkLocalAddressStr { get; set; }

        /// <summary>
        /// IPv6 router address string.
        /// </summary>
        string Ipv6RouterAddress { get; set; }

        /// <summary>
        /// IPv6 DNS server string.
        /// </summary>
        string Ipv6DnsAddressStr { get; set; }

        /// <summary>
        /// NIC is WLAN boolean.
        /// </summary>
        bool IsWlan { get; set; }

        /// <summary>
        /// NIC is connecting wlan boolean.
        /// </summary>
        bool IsConnectWlan { get; set; }

        /// <summary>
        /// NIC WLAN SSID name.
        /// </summary>
        string Dot11Ssid { get; set; }

        /// <summary>
        /// NIC phy type.(Could be DOT11_PHY_TYPE_ERP)
        /// </summary>
        int Dot11PhyType { get; set; }

        /// <summary>
        /// Signal level.
        /// </summary>
        int Dot11SignalLevel { get; set; }

        /// <summary>
        /// Authentication method.(Could be DOT11_AUTH_ALGO_80211_OPEN)
        /// </summary>
        int Dot11Authentication { get; set; }

        /// <summary>
        /// Encryption method.(Could be DOT11_CIPHER_ALGO_NONE)
        /// </summary>
        int Dot11Encryption { get; set; }

        /// <summary>
        /// WLAN connecting channel.
        /// </summary>
        int Dot11Channel { get; set; }
    }
}
