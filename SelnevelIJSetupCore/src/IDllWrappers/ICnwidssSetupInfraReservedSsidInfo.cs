namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Reserved SSID information.
    /// </summary>
    public interface ICnwidssSetupInfraReservedSsidInfo
    {
        /// <summary>
        /// Reserved SSID name.
        /// </summary>
        string Dot11InfraReservedSsid { get; set; }

        /// <summary>
        /// Authentication method for Reserved SSID.(Could be DOT11_AUTH_ALGO_80211_OPEN)
        /// </summary>
        int Dot11InfraReservedAuthentication { get; set; }
    }
}
