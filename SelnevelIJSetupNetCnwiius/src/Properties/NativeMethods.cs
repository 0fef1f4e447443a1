namespace Selnevel.IJ.Setup.Net.Cnwiius.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Native methods of cnwiius.dll, the USB device list. Strings are UTF-16.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// cnwiius.dll (64-bit)
        /// </summary>
        private const string CNWIIUSDLL = @"x64\cnwiius.dll";

        /// <summary>
        /// One interface of a connected USB device, with the device it belongs to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagConnectInterfaceInfo
        {
            public ushort VendorID;
            public ushort ProductID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string Manufacturer;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string SerialNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ProductName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string InstanceID;
            public Guid ClassGuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string InterfaceInstanceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DevicePath;
        }

        [DllImport(CNWIIUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwiiusError CNWIIUS_ReenumerateUsbDevices();

        /// <summary>
        /// Interfaces of the devices whose product name contains deviceName and whose manufacturer
        /// is manufacturer (null: any). With a null list, count receives the number of interfaces;
        /// a count too small gives CNWIIUS_ERROR_INSUFFICIENT_BUFFER.
        /// </summary>
        [DllImport(CNWIIUSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwiiusError CNWIIUS_QueryDeviceList(string deviceName, string manufacturer, IntPtr interfaceInfoList, ref int count);
    }
}
