namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// AP search execute with parameters.
    /// </summary>
    public interface ICnwidssSetupApSearchExecuteWithParamsInfo
    {
        /// <summary>
        /// Channel 2.4GHz (1 - 14).
        /// </summary>
        int Channel24ghz { get; set; }

        /// <summary>
        /// Channel 5GHz.
        /// </summary>
        int Channel5ghz { get; set; }

        /// <summary>
        /// SSID name.
        /// </summary>
        string Ssid { get; set; }

        /// <summary>
        /// BSSID name.
        /// </summary>
        string Bssid { get; set; }

        /// <summary>
        /// Dot11 Mode.
        /// </summary>
        int Dot11Mode { get; set; }
    }
}
