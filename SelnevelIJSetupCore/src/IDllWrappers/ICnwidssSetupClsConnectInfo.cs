namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// AP search information.
    /// </summary>
    public interface ICnwidssSetupClsConnectInfo
    {
        /// <summary>
        /// SSID connecting to.
        /// </summary>
        string Ssid { get; set; }

        /// <summary>
        /// Authentication method.(Could be DOT11_AUTH_ALGO_80211_OPEN)
        /// </summary>
        int Authentication { get; set; }

        /// <summary>
        /// Encryption method.(Could be DOT11_CIPHER_ALGO_NONE)
        /// </summary>
        int Encryption { get; set; }

        /// <summary>
        /// Passkey.
        /// </summary>
        string Passkey { get; set; }
    }
}
