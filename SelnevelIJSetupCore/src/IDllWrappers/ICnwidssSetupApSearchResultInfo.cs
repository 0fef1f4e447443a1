namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// AP search result information.
    /// </summary>
    public interface ICnwidssSetupApSearchResultInfo
    {
        /// <summary>
        /// Phy type.
        /// </summary>
        int Dot11APSearchResultPhyType { get; set; }

        /// <summary>
        /// SSID name.
        /// </summary>
        string Dot11APSearchResultSsid { get; set; }

        /// <summary>
        /// Channel number.
        /// </summary>
        int Dot11APSearchResultChannel { get; set; }

        /// <summary>
        /// Signal level.
        /// </summary>
        int Dot11APSearchResultSignalLevel { get; set; }

        /// <summary>
        /// BSSID name.
        /// </summary>
        string Dot11APSearchResultBssidStr { get; set; }

        /// <summary>
        /// Encryption method.
        /// </summary>
        int Dot11APSearchResultEncryption { get; set; }

        /// <summary>
        /// Authentication method.
        /// </summary>
        int Dot11APSearchResultAuthentication { get; set; }
    }
}
