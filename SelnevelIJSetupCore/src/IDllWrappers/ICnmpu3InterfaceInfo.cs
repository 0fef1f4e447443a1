namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Interface information(child of device information).
    /// </summary>
    public interface ICnmpu3InterfaceInfo
    {
        /// <summary>
        /// Port name.
        /// </summary>
        string DevicePath { get; set; }

        /// <summary>
        /// Device ID.
        /// </summary>
        string DeviceInstanceID { get; set; }
    }
}
