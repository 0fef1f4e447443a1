using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// A Wi-Fi access point seen by the PC or by a printer.
    /// </summary>
    public interface IAccessPoint
    {
        string Ssid { get; }

        /// <summary>
        /// The BSSID.
        /// </summary>
        string MacAddress { get; }

        bool IsConnected { get; set; }

        ApPassAuthentication Authentication { get; }

        int? Encryption { get; }

        int SignalLevel { get; set; }

        uint Channel { get; }

        int Rssi { get; }

        WifiFrequencyBand Frequency { get; }

        /// <summary>
        /// Whether the PC holds a profile (and so a key) for the access point.
        /// </summary>
        bool ExistProfile { get; }

        ICnwidssSetupProfileInfo Profile { get; }

        /// <summary>
        /// The PC's network interface that saw the access point.
        /// </summary>
        INic ConnectNic { get; }

        string EnteredPassword { get; set; }
    }
}
