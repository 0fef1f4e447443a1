namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Direct connect information.
    /// </summary>
    public interface ICnwidssSetupDirectInfo
    {
        /// <summary>
        /// Mode for DirectConn.
        /// </summary>
        int Dot11Mode { get; set; }

        /// <summary>
        /// Support infrastructure result.
        /// </summary>
        int Dot11Support { get; set; }

        /// <summary>
        /// SSID name for AP mode.
        /// </summary>
        string Dot11ApmodeSsid { get; set; }

        /// <summary>
        /// Authentication method for AP mode.(Could be DOT11_AUTH_ALGO_80211_OPEN)
        /// </summary>
        int Dot11ApmodeAuthentication { get; set; }

        /// <summary>
        /// Encryption method for AP mode .(Could be DOT11_CIPHER_ALGO_NONE)
        /// </summary>
        int Dot11ApmodeEncryption { get; set; }

        /// <summary>
        /// WPA key for AP mode.
        /// </summary>
        string Dot11ApmodeWPAPasskey { get; set; }

        /// <summary>
        /// SSID name for direct mode.
        /// </summary>
        string Dot11DirectSsid { get; set; }

        /// <summary>
        /// WPA key for direct mode.
        /// </summary>
        string Dot11DirectWPAPasskey { get; set; }
    }
}
