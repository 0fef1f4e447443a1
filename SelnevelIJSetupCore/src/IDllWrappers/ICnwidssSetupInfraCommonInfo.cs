namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Same value for Master and Cloned Infra.
    /// </summary>
    public interface ICnwidssSetupInfraCommonInfo
    {
        /// <summary>
        /// Mode for Infrastructure.
        /// </summary>
        int Dot11Mode { get; set; }

        /// <summary>
        /// DHCPstate for Infrastructure.
        /// </summary>
        int DhcpState { get; set; }

        /// <summary>
        /// IPv4 manual address.
        /// </summary>
        string Ipv4ManualAddressStr { get; set; }

        /// <summary>
        /// IPv4 manual NetMask address.
        /// </summary>
        string Ipv4ManualNetMaskAddressStr { get; set; }

        /// <summary>
        /// IPv4 manual router address.
        /// </summary>
        string Ipv4ManualRouterAddressStr { get; set; }

        /// <summary>
        /// IPv6 manual state.
        /// </summary>
        int Ipv6State { get; set; }

        /// <summary>
        /// IPv6 DHCP6 state.
        /// </summary>
        int Ipv6Dhcp6State { get; set; }

        /// <summary>
        /// IPv6 stateless state.
        /// </summary>
        int Ipv6StatelessState { get; set; }

        /// <summary>
        /// IPv6 manual state.
        /// </summary>
        int Ipv6ManualState { get; set; }

        /// <summary>
        /// IPv6 manual address.
        /// </summary>
        string Ipv6ManualAddress { get; set; }

        /// <summary>
        /// IPv6 manual prefix length.
        /// </summary>
        int Ipv6ManualPrefixlen { get; set; }

        /// <summary>
        /// IPv6 manual router address.
        /// </summary>
        string Ipv6ManualRouterAddress { get; set; }

        /// <summary>
        /// IPv6 manual router prefix length.
        /// </summary>
        int Ipv6ManualRouterPrefixlen { get; set; }

        /// <summary>
        /// WPA password name.
        /// </summary>
        string Dot11InfraWpaPasskey { get; set; }

        /// <summary>
        /// WPA password name for more than 63.
        /// </summary>
        string Dot11InfraWpaPasskey255 { get; set; }
    }
}
