using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnmpu3.Properties
{
    /// <summary>
    /// Native methods of cnmpu3.dll, the USB counterpart of cnmpu2.dll. Strings are UTF-16.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// cnmpu3.dll (64-bit)
        /// </summary>
        private const string CNMPU3DLL64 = @"x64\cnmpu3.dll";

        /// <summary>
        /// One interface of a USB printer, with the printer it belongs to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagPu3InterfaceInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ModelName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ParentName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DevicePath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DeviceInstanceID;
        }

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3Open")]
        internal static extern IntPtr CNMPU3_pu3Open();

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3Close")]
        internal static extern Cnmpu3Error CNMPU3_pu3Close(IntPtr handle);

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3SetPortName")]
        internal static extern Cnmpu3Error CNMPU3_pu3SetPortName(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string portName);

        /// <summary>
        /// With a null list, count receives the number of interfaces; otherwise up to count are written.
        /// </summary>
        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3EnumDeviceInfo")]
        internal static extern Cnmpu3Error CNMPU3_pu3EnumDeviceInfo(IntPtr interfaceInfoList, ref int count);

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3SetDeviceInfo")]
        internal static extern Cnmpu3Error CNMPU3_pu3SetDeviceInfo(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string modelName, [MarshalAs(UnmanagedType.LPWStr)] string instanceID);

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3SetPrinterName")]
        internal static extern Cnmpu3Error CNMPU3_pu3SetPrinterName(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string printerName);

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3SetUrl")]
        internal static extern Cnmpu3Error CNMPU3_pu3SetUrl(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string url);

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3Write")]
        internal static extern Cnmpu3Error CNMPU3_pu3Write(IntPtr handle, IntPtr sendBuffer, int bufferSize, Cnmpu2Bool needContinue);

        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3Read")]
        internal static extern Cnmpu3Error CNMPU3_pu3Read(IntPtr handle, IntPtr recvBuffer, ref int bufferSize, ref Cnmpu2Bool needContinue);

        /// <summary>
        /// bufferSize: in, the capacity in characters; out, the characters written (without the NUL).
        /// </summary>
        [DllImport(CNMPU3DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu3GetDeviceID")]
        internal static extern Cnmpu3Error CNMPU3_pu3GetDeviceID(IntPtr handle, IntPtr deviceId, ref int bufferSize);
    }
}
