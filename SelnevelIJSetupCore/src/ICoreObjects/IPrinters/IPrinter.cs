namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// A printer found by a search, with what the setup learns of it on the way.
    /// </summary>
    public interface IPrinter
    {
        string DeviceID { get; }

        string SerialNumber { get; }

        string Last5ofSerial { get; }

        string Pdr { get; set; }

        string CurrentSupportCode { get; set; }

        string GotoWebType { get; set; }

        bool? IsSupportAppSmartGS { get; set; }

        bool? IsSupportSubscription { get; set; }

        bool? IsSupportAutoRomUpdate { get; set; }

        /// <summary>
        /// Whether the other printer is the same device.
        /// </summary>
        bool IsSamePrinter(IPrinter printer);
    }
}
