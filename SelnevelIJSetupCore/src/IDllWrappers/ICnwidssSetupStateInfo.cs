namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// State Information.
    /// </summary>
    public interface ICnwidssSetupStateInfo
    {
        /// <summary>
        /// State of simultaneous use(Cableless + CableLAN / Infra + CableLAN).
        /// </summary>
        int LanAndDot11State { get; set; }

        /// <summary>
        /// LAN and Do11 support.
        /// </summary>
        int LanAndDo11Support { get; set; }

        /// <summary>
        /// Count of Current Connect Mode. DISABLED 0x00 ENABLED  0x01.
        /// </summary>
        int CurrentConnectMode { get; set; }

        #region dot11共通
        /// <summary>
        /// Dot11 support.
        /// </summary>
        int Dot11Support { get; set; }

        /// <summary>
        /// Dot11 mode.
        /// </summary>
        int Dot11Mode { get; set; }

        /// <summary>
        /// DHCP state.
        /// </summary>
        int DhcpState { get; set; }
        #endregion

        #region IPv6
        /// <summary>
        /// IPv6 State.
        /// </summary>
        int Ipv6State { get; set; }

        /// <summary>
        /// Flag indicating the LINKLOCAL address of IPv6 protocol.
        /// </summary>
        int Ipv6LinklocalState { get; set; }

        /// <summary>
        /// Flag indicating stateful protocol.
        /// </summary>
        int Ipv6Dhcp6State { get; set; }

        /// <summary>
        /// Flag indicating stateless protocol.
        /// </summary>
        int Ipv6StatelessState { get; set; }

        /// <summary>
        /// Flag indicating the manual of IPv6 protocol.
        /// </summary>
        int Ipv6ManualState { get; set; }

        #endregion
    }
}
