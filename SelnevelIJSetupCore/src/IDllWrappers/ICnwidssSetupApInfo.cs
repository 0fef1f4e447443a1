namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// AP Info object.
    /// </summary>
    public interface ICnwidssSetupApInfo
    {
        /// <summary>
        /// Host netcard index.
        /// </summary>
        int HostNicIndex { get; set; }

        /// <summary>
        /// SSID string information.(e.g. "Watermelon")
        /// </summary>
        string Dot11Ssid { get; set; }

        /// <summary>
        /// BSSID string information.(e.g. "Watermelon")
        /// </summary>
        string Dot11Bssid { get; set; }

        /// <summary>
        /// PhyType.(Could be DOT11_PHY_TYPE_ERP)
        /// </summary>
        int Dot11PhyType { get; set; }

        /// <summary>
        /// SignalLevel.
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
        /// Dot11 Channel.
        /// </summary>
        int Dot11Channel { get; set; }

        /// <summary>
        /// Dot11 Frequency.
        /// </summary>
        int Dot11Frequency { get; set; }
    }
}
