using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// A printer as the screens see it: one printer, however many ways it was detected.
    /// </summary>
    public interface IMSetupPrinter
    {
        /// <summary>
        /// The printer's device ID (model name).
        /// </summary>
        string DeviceID { get; }

        /// <summary>
        /// The serial number shown on the screens: the full one when a detection knows it, else its last five digits.
        /// </summary>
        string SerialNumberForView { get; }

        /// <summary>
        /// Detected in cableless setup mode.
        /// </summary>
        bool IsDetectedAsClsPrinter { get; }

        /// <summary>
        /// Detected on the wireless LAN (infrastructure).
        /// </summary>
        bool IsWifiInfraConnected { get; }

        /// <summary>
        /// Detected on the wired LAN.
        /// </summary>
        bool IsWiredLanConnected { get; }

        /// <summary>
        /// Detected over wireless direct.
        /// </summary>
        bool IsDirectConnected { get; }

        /// <summary>
        /// Detected on USB.
        /// </summary>
        bool IsUsbConnected { get; }

        /// <summary>
        /// The model is not one the wizard sets up.
        /// </summary>
        bool IsUnsupported { get; }

        /// <summary>
        /// The detection in cableless setup mode (the core's CLS printer), or null.
        /// </summary>
        object ClsPrinter { get; }

        /// <summary>
        /// Whether the other printer is this one.
        /// </summary>
        bool IsSamePrinter(IMSetupPrinter printer);
    }

    /// <summary>
    /// An access point as the screens see it.
    /// </summary>
    public interface IMSetupAccessPoint
    {
        string Ssid { get; }

        /// <summary>
        /// The authentication, in the screens' terms.
        /// </summary>
        ApPassAuth Authentication { get; }

        /// <summary>
        /// Signal strength, 0 to 100.
        /// </summary>
        int SignalLevel { get; }

        /// <summary>
        /// The password entered for it.
        /// </summary>
        string EnteredPassword { get; set; }
    }

    /// <summary>
    /// What the user searched a printer by.
    /// </summary>
    public interface IMSetupIPSearchInfo
    {
        /// <summary>
        /// The IP address or host name entered.
        /// </summary>
        string Address { get; }

        IPSearchType IpSearchType { get; }
    }
}
