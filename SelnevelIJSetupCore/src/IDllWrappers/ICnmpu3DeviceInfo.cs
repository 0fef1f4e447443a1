using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Device information(parent of interface information).
    /// </summary>
    public interface ICnmpu3DeviceInfo
    {
        /// <summary>
        /// Model name(match IDD_ID of printer).
        /// </summary>
        string ModelName { get; set; }

        /// <summary>
        /// Device parent(match DEVICE_PARENT of printer).
        /// </summary>
        string ParentName { get; set; }

        /// <summary>
        /// Interface information list(DevicePath means a port name, DeviceInstanceID means device ID).
        /// </summary>
        List<ICnmpu3InterfaceInfo> InterfaceList { get; set; }
    }
}
