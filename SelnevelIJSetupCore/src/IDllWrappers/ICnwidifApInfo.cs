namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Wireless network information.
    /// </summary>
    public interface ICnwidifApInfo
    {
        /// <summary>
        /// SSID
        /// </summary>
        string SsidStr { get; set; }

        /// <summary>
        /// MAC address.
        /// </summary>
        string BssidStr { get; set; }

        /// <summary>
        /// Channel number
        /// </summary>
        uint Channel { get; set; }

        /// <summary>
        /// received signal strength indicator.
        /// </summary>
        int Rssi { get; set; }

        /// <summary>
        /// Noise sound strengh indicator.
        /// </summary>
        int Noise { get; set; }
    }
}
