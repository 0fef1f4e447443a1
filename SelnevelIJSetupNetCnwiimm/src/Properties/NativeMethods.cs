/*
 * Declares the kernel32 calls used to load a module, look up its exports and release it. It also
 * declares the struct layout of one native printer-info list node and the delegate signatures the
 * wrapper binds to the module's exports. The delegate parameter types and marshaling attributes
 * determine how strings, bools and out values cross into native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnwiimm.Properties
{
    static internal class NativeMethods
    {
        /// <summary>
        /// With CharSet.Unicode the runtime binds the wide-character LoadLibraryExW. dwFlags of
        /// zero, as passed by the wrapper, gives a plain load.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx",
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall)]
        static internal extern IntPtr LoadLibraryEx(string filePath, IntPtr hFile, uint dwFlags);

        /// <summary>
        /// CharSet.Ansi is needed because GetProcAddress takes export names only as narrow strings.
        /// A zero return means the export is absent.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        static internal extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// A nonzero return means the module was released. The wrapper ignores the result.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary",
            CallingConvention = CallingConvention.StdCall)]
        static internal extern int FreeLibrary(IntPtr hLibModule);

        /// <summary>
        /// The fields are read in declaration order by Marshal.PtrToStructure, so their order and
        /// types must match the native node layout.
        /// </summary>
        internal struct TagPrinterFriendlyNameInfo
        {
            /// <summary>
            /// Link to the next node. A zero value ends the list walk in
            /// ExecuteAfterInstallAndCreatePort.
            /// </summary>
            internal IntPtr PtrNext;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string PrinterFriendlyName;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string PortName;
            /// <summary>
            /// UInt64 keeps the native 64-bit version, which maps to the ulong DriverVersion
            /// property.
            /// </summary>
            internal UInt64 DriverVersion;
        }

        /// <summary>
        /// CharSet.Unicode sends drvInstExePath, model and almId as UTF-16 strings. The returned
        /// pointer is the instance handle that all later calls take.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate IntPtr CNWIIMM_CreateInstance(string drvInstExePath, string model, bool sendInfoAgree, bool sendGAInfoAgree, uint langId, string almId);

        // void CNWIIMM_API CNWIIMM_DestroyInstance(IntPtr instance);
        internal delegate void CNWIIMM_DestroyInstance(IntPtr instance);

        // int CNWIIMM_API CNWIIMM_InstallDriver(IntPtr instance);
        internal delegate int CNWIIMM_InstallDriver(IntPtr instance);

        // int CNWIIMM_API CNWIIMM_InstallDriverAndCheckPortType(IntPtr instance, const char* ipAddressStr,
        // const wchar_t* hostName, const char* macAddressStr, TpPortType type, bool unBlockFirewall);
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate int CNWIIMM_InstallDriverAndCheckPortType(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr, string hostName, [MarshalAs(UnmanagedType.LPStr)] string macAddressStr, int type, bool unBlockFirewall);

        // int CNWIIMM_API CNWIIMM_CreateNetworkPort(IntPtr instance, const char* ipAddressStr, 
        // const wchar* hostName, const char* macAddressStr, TpPortType type, bool unBlockFirewall)
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate int CNWIIMM_CreateNetworkPort(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr, string hostName, [MarshalAs(UnmanagedType.LPStr)] string macAddressStr, int type, bool unBlockFirewall);

        // CNWIIMM_API int CNWIIMM_ExecuteAfterInstallAndCreatePort(IntPtr instance, bool connected, void **printerFriendlyNameInfos);
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate int CNWIIMM_ExecuteAfterInstallAndCreatePort(IntPtr instance, bool connected, out IntPtr printerFriendlyNameInfos);

        //CNWIIMM_API int  CNWIIMM_Cancel(IntPtr instance);
        internal delegate int CNWIIMM_Cancel(IntPtr instance);

        // do we need reboot
        internal delegate int CNWIIMM_GetRebootInfo(IntPtr instance, out bool needReboot);

        // get PnP Type
        internal delegate int CNWIIMM_GetPlugAndPlayType(IntPtr instance, out int pnpType);

        /// <summary>
        /// Declared without a calling-convention or CharSet attribute. The wrapper treats this
        /// export as optional.
        /// </summary>
        internal delegate int CNWIIMM_SetModeType(IntPtr instance, int type);
    }
}
