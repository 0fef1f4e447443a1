namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Device information object.
    /// </summary>
    public interface ICnwidssSetupDeviceInfo
    {
        /// <summary>
        /// Firmware version.
        /// </summary>
        string FirmVersionStr { get; set; }

        /// <summary>
        /// Device name.
        /// </summary>
        string DeviceName { get; set; }
        
        /// <summary>
        /// Printer location name.
        /// </summary>
        string Location { get; set; }
    }
}
