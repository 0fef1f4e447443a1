namespace Selnevel.IJ.Setup.Net.Cnwiius
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Net.Cnwiius.Properties;

    [Serializable]
    internal class CnwiiusConnectDeviceInfo : ICnwiiusConnectDeviceInfo
    {
        public ushort VendorID { get; set; }
        public ushort ProductID { get; set; }
        public string Manufacturer { get; set; }
        public string SerialNumber { get; set; }
        public string ProductName { get; set; }
        public string InstanceID { get; set; }
        public List<IInterfaceInfo> InterfaceList { get; } = new List<IInterfaceInfo>();
    }

    [Serializable]
    internal class InterfaceInfo : IInterfaceInfo
    {
        public Guid ClassGuid { get; set; }
        public string DeviceInstanceID { get; set; }
        public string DevicePath { get; set; }
    }

    /// <summary>
    /// Wraps cnwiius.dll: the USB devices connected to this PC.
    /// </summary>
    public class CnwiiusWrapper : DllWrapperBase, ICnwiiusWrapper
    {
        public CnwiiusError ReenumerateUsbDevices()
        {
            return NativeMethods.CNWIIUS_ReenumerateUsbDevices();
        }

        /// <summary>
        /// Groups the interfaces the DLL lists by device instance.
        /// </summary>
        public CnwiiusError QueryDeviceList(string deviceName, string manufacturer, out List<ICnwiiusConnectDeviceInfo> connectDeviceInfoList)
        {
            // The list is empty, not null, on every failure.
            connectDeviceInfoList = new List<ICnwiiusConnectDeviceInfo>();
            int count = 0;
            // The first call passes no buffer and only reports how many interface records there
            // are.
            var result = NativeMethods.CNWIIUS_QueryDeviceList(deviceName, manufacturer, IntPtr.Zero, ref count);
            // Success with no records returns success and an empty list.
            if (result != CnwiiusError.CNWIIUS_ERROR_SUCCESS || count <= 0)
            {
                return result;
            }

            var size = Marshal.SizeOf(typeof(NativeMethods.TagConnectInterfaceInfo));
            var buffer = GeneralPurposeOperator.AllocHGlobalWithInitialize(size * count);
            try
            {
                // count is passed by reference again, and the loop reads the value this call
                // leaves in it.
                result = NativeMethods.CNWIIUS_QueryDeviceList(deviceName, manufacturer, buffer, ref count);
                if (result != CnwiiusError.CNWIIUS_ERROR_SUCCESS)
                {
                    return result;
                }

                for (int index = 0; index < count; index++)
                {
                    // Records lie back to back at a stride of size bytes, so record 2 starts at
                    // buffer + 2 * size.
                    var info = Marshal.PtrToStructure<NativeMethods.TagConnectInterfaceInfo>(buffer + (size * index));
                    // Interfaces are grouped by ordinal, case-sensitive InstanceID. The device
                    // fields come from the first record of each instance, and later records only
                    // add an interface. The cast holds because only this method fills the list.
                    var device = connectDeviceInfoList.Cast<CnwiiusConnectDeviceInfo>().FirstOrDefault(d => d.InstanceID == info.InstanceID);
                    if (device == null)
                    {
                        device = new CnwiiusConnectDeviceInfo
                        {
                            VendorID = info.VendorID,
                            ProductID = info.ProductID,
                            Manufacturer = info.Manufacturer,
                            SerialNumber = info.SerialNumber,
                            ProductName = info.ProductName,
                            InstanceID = info.InstanceID,
                        };
                        connectDeviceInfoList.Add(device);
                    }

                    device.InterfaceList.Add(new InterfaceInfo { ClassGuid = info.ClassGuid, DeviceInstanceID = info.InterfaceInstanceID, DevicePath = info.DevicePath });
                }

                return result;
            }
            finally
            {
                // Freed on every path; PtrToStructure has already copied each record out.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
