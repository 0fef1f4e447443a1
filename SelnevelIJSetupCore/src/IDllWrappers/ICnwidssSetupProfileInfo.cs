namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Profile Information.
    /// </summary>
    public interface ICnwidssSetupProfileInfo
    {
        /// <summary>
        /// Host NicIndex.
        /// </summary>
        int HostNicIndex { get; set; }
        
        /// <summary>
        /// Profile Name.
        /// </summary>
        string ProfileName { get; set; }

        /// <summary>
        /// SSID for Profile.
        /// </summary>
        string Dot11Ssid { get; set; }

        /// <summary>
        /// Authentication method.(Could be DOT11_AUTH_ALGO_80211_OPEN).
        /// </summary>
        int Dot11Authentication { get; set; }

        /// <summary>
        /// Encryption method.(Could be DOT11_CIPHER_ALGO_NONE).
        /// </summary>
        int Dot11Encryption { get; set; }

        /// <summary>
        /// Dot11 Key.
        /// </summary>
        string Dot11Key { get; set; }

        /// <summary>
        /// Dot11 Encrypted Key.
        /// </summary>
        string Dot11EncryptKey { get; set; }

        /// <summary>
        /// Is DOT11 PassPhrase.
        /// </summary>
        bool IsPassPhrase { get; set; }

        /// <summary>
        /// Dot11 KeySize.
        /// </summary>
        int Dot11KeySize { get; set; }

        /// <summary>
        /// Dot11 Wep Key Pid.
        /// </summary>
        int Dot11WepKeyPid { get; set; }
    }
}
