namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Information for Current Mode
    /// </summary>
    public enum CurrentMode
    {
        /// <summary>
        /// This pattern is not defined in printer specifications.
        /// </summary>
        Empty = 0,
        /// <summary>
        /// Wired(LAN port) connection
        /// </summary>
        WiredLan = 3,
        /// <summary>
        /// Wireless EZ setup mode (Cableless connection)
        /// </summary>
        CablelessSetup = 4,
        /// <summary>
        /// Wireless(WLAN) connection
        /// </summary>
        WirelessInfra = 5,
        /// <summary>
        /// Wireless(AP mode) connection
        /// </summary>
        ApMode = 6,
        /// <summary>
        /// Wireless Direct Connect mode (WiFi Direct mode)
        /// </summary>
        WifiDirect = 7,
        /// <summary>
        /// Wi-Fi Direct for PictBridge
        /// </summary>
        WifiDirectService = 8
    }
}
