namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Protocol Information.
    /// </summary>
    public interface ICnwidssSetupProtocolInfo
    {
        /// <summary>
        /// DHCP State Information.
        /// </summary>
        int DhcpState { get; set; }

        /// <summary>
        /// Ipv4 Manual Address.
        /// </summary>
        string Ipv4ManualAddressStr { get; set; }

        /// <summary>
        /// Ipv4 Manual NetMask Address.
        /// </summary>
        string Ipv4ManualNetMaskAddressStr { get; set; }

        /// <summary>
        /// Ipv4 Manual Router Address.
        /// </summary>
        string Ipv4ManualRouterAddressStr { get; set; }

        /// <summary>
        /// Ipv4 Dhcp Address.
        /// </summary>
        string Ipv4DhcpAddressStr { get; set; }

        /// <summary>
        /// Ipv4 Dhcp NetMask Address.
        /// </summary>
        string Ipv4DhcpNetMaskAddressStr { get; set; }

        /// <summary>
        ///  Ipv4 Dhcp Router Address.
        /// </summary>
        string Ipv4DhcpRouterAddressStr { get; set; }

        /// <summary>
        /// Flag indicating the IPv6 protocol.
        /// </summary>
        int Ipv6State { get; set; }

        /// <summary>
        /// IPv6 Linklocal State.
        /// </summary>
        int Ipv6LinklocalState { get; set; }

        /// <summary>
        /// IPv6 Linklocal Address.
        /// </summary>
        string Ipv6LinklocalAddress { get; set; }

        /// <summary>
        /// IPv6 Linklocal Prefixlen.
        /// </summary>
        int Ipv6LinklocalPrefixlen { get; set; }

        /// <summary>
        /// IPv6 Dhcp6 State.
        /// </summary>
        int Ipv6Dhcp6State { get; set; }

        /// <summary>
        /// IPv6 Stateful Address.
        /// </summary>
        string Ipv6StatefulAddress { get; set; }

        /// <summary>
        /// IPv6 Stateful Prefixlen.
        /// </summary>
        int Ipv6StatefulPrefixlen { get; set; }

        /// <summary>
        /// IPv6 Stateless State.
        /// </summary>
        int Ipv6StatelessState { get; set; }

        /// <summary>
        /// IPv6 stateless address 1.
        /// </summary>
        string Ipv6StatelessAddress1 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 1.
        /// </summary>
        int Ipv6StatelessPrefixlen1 { get; set; }

        /// <summary>
        /// IPv6 stateless address 2.
        /// </summary>
        string Ipv6StatelessAddress2 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 2.
        /// </summary>
        int Ipv6StatelessPrefixlen2 { get; set; }

        /// <summary>
        /// IPv6 stateless address 3.
        /// </summary>
        string Ipv6StatelessAddress3 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 3.
        /// </summary>
        int Ipv6StatelessPrefixlen3 { get; set; }

        /// <summary>
        /// IPv6 stateless address 4.
        /// </summary>
        string Ipv6StatelessAddress4 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 4.
        /// </summary>
        int Ipv6StatelessPrefixlen4 { get; set; }

        /// <summary>
        /// IPv6 stateless address 5.
        /// </summary>
        string Ipv6StatelessAddress5 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 5.
        /// </summary>
        int Ipv6StatelessPrefixlen5 { get; set; }

        /// <summary>
        /// IPv6 stateless address 6.
        /// </summary>
        string Ipv6StatelessAddress6 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 6.
        /// </summary>
        int Ipv6StatelessPrefixlen6 { get; set; }

        /// <summary>
        /// IPv6 stateless address 7.
        /// </summary>
        string Ipv6StatelessAddress7 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 7.
        /// </summary>
        int Ipv6StatelessPrefixlen7 { get; set; }

        /// <summary>
        /// IPv6 stateless address 8.
        /// </summary>
        string Ipv6StatelessAddress8 { get; set; }

        /// <summary>
        /// IPv6 stateless prefix length 8.
        /// </summary>
        int Ipv6StatelessPrefixlen8 { get; set; }

        /// <summary>
        /// IPv6 manual State.
        /// </summary>
        int Ipv6ManualState { get; set; }

        /// <summary>
        /// IPv6 manual Address.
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
        /// IPv6 manual prefix length.
        /// </summary>
        int Ipv6ManualRouterPrefixlen { get; set; }

        /// <summary>
        /// State of simultaneous use(Cableless + CableLAN / Infra + CableLAN)
        /// </summary>
        int CurrentConnectMode { get; set; }

        /// <summary>
        /// LAN and Do11 support.
        /// </summary>
        int LanAndDo11Support { get; set; }

        #region dot11共通
        /// <summary>
        /// Dot11 support.
        /// </summary>
        int Dot11Support { get; set; }

        /// <summary>
        /// Dot11 mode.
        /// </summary>
        int Dot11Mode { get; set; }
        #endregion

        #region Infra
        /// <summary>
        /// Infra supported frequency band.
        /// </summary>
        int Dot11InfraSupportFrequencyBand { get; set; }

        /// <summary>
        /// Infra supported PhyType.
        /// </summary>
        int Dot11InfraSupportPhyType { get; set; }

        /// <summary>
        /// Infra current PhyType.
        /// </summary>
        int Dot11InfraPhyType { get; set; }

        /// <summary>
        /// Infra current SSID name.
        /// </summary>
        string Dot11InfraSsid { get; set; }

        /// <summary>
        /// Infra current channel number.
        /// </summary>
        int Dot11InfraChannel { get; set; }

        /// <summary>
        /// Infra current authentication method.(Could be DOT11_AUTH_ALGO_IHV_END)
        /// </summary>
        int Dot11InfraAuthentication { get; set; }

        /// <summary>
        /// Infra current encryption method.(Could be DOT11_CIPHER_ALGO_IHV_END)
        /// </summary>
        int Dot11InfraEncryption { get; set; }
        #endregion

        #region Apmode
        /// <summary>
        /// Apmode supported frequency band.
        /// </summary>
        int Dot11ApmodeSupportFrequencyBand { get; set; }

        /// <summary>
        /// Apmode supported PhyType.
        /// </summary>
        int Dot11ApmodeSupportPhyType { get; set; }

        /// <summary>
        /// Apmode current PhyType.
        /// </summary>
        int Dot11ApmodePhyType { get; set; }

        /// <summary>
        /// Apmode current SSID name.
        /// </summary>
        string Dot11ApmodeSsid { get; set; }

        /// <summary>
        /// Apmode current channel number.
        /// </summary>
        int Dot11ApmodeChannel { get; set; }

        /// <summary>
        /// Apmode current authentication method.(Could be DOT11_AUTH_ALGO_IHV_END)
        /// </summary>
        int Dot11ApmodeAuthentication { get; set; }

        /// <summary>
        /// Apmode current encryption method.(Could be DOT11_AUTH_ALGO_IHV_END)
        /// </summary>
        int Dot11ApmodeEncryption { get; set; }
        #endregion

        #region Direct
        /// <summary>
        /// Direct current PhyType.
        /// </summary>
        int Dot11DirectPhyType { get; set; }

        /// <summary>
        /// Direct current SSID name.
        /// </summary>
        string Dot11DirectSsid { get; set; }

        /// <summary>
        /// Direct current channel number.
        /// </summary>
        int Dot11DirectChannel { get; set; }

        /// <summary>
        /// Direct current authentication method.
        /// </summary>
        int Dot11DirectAuthentication { get; set; }

        /// <summary>
        /// Direct current encryption method.
        /// </summary>
        int Dot11DirectEncryption { get; set; }
        #endregion
    }
}
