namespace Selnevel.IJ.Setup.Net.Cnwwapi.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Native methods of cnwwapi.dll, the Windows system functions the setup uses. Strings are
    /// UTF-16; strings the DLL returns are released with CNWWAPI_Free.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// cnwwapi.dll (64-bit)
        /// </summary>
        private const string CNWWAPIDLL = @"x64\cnwwapi.dll";

        /// <summary>
        /// A network adapter of this PC.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagNicInfo
        {
            public uint NicIndex;
            public bool IsConnect;
            public CnwwapiConnectMode ConnectMode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Description;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string FriendlyName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string Ipv4DefaultGateway;
        }

        /// <summary>
        /// processKind: 0 short, 1 long running, 2 with the user's rights instead of the administrator's.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwwapiError CNWWAPI_CreateProcess(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout, int processKind);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_CreateRegKey(CnwwapiHkeyFlag key, string subKey);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_IsExistsRegKey(CnwwapiHkeyFlag key, string subKey);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_SetRegValue(CnwwapiHkeyFlag key, string subKey, string entry, CnwwapiRegType type, byte[] data, int size);

        /// <summary>
        /// data receives a copy of the value's bytes, released with CNWWAPI_Free.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_GetRegValue(CnwwapiHkeyFlag key, string subKey, string entry, out CnwwapiRegType type, out IntPtr data, out int size);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_DeleteRegKey(CnwwapiHkeyFlag key, string subKey);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_SHDeleteValue(CnwwapiHkeyFlag key, string subKey, string value);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_ReadProxy(string target, out IntPtr userName, out IntPtr password);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_WriteProxy(string target, string userName, string password);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_ShowUIInputProxy(IntPtr hWnd, string caption, string message, out IntPtr userName, out IntPtr password, ref bool isSave);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_DeleteProxy(string targetName);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_AddFirewallSetting(string path, string name, CnwwapiFirewallProfile fwProfile, string description);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_RemoveFirewallSetting(string path, string name);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_GetDefaultPrinter(out IntPtr printerName);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_SetDefaultPrinter(string printerName);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_TestPrint(string printerName);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_CreateDirectory(string folderPath);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_IsEnableOSDefaultPrinterFuncStatus();

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_GetStringFromINI(string iniPath, string section, string key, out IntPtr value);

        /// <summary>
        /// With a null list, count receives the number of adapters; otherwise up to count are written.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_GetAdaptersInfo(IntPtr nicInfoList, ref int count);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_GetDefaultBrowserPath(out IntPtr path);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_CreateLink(string destPath, string linkURL, bool isNeedUpdate, bool isCreateDesktop);

        /// <summary>
        /// The current time in UTC, in 100-nanosecond units since 1601-01-01.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_GetSystemTimeAsFileTime(out ulong fileTime);

        /// <summary>
        /// The port names, separated by commas.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_EnumPorts(out IntPtr portNames);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool CNWWAPI_CreateInternetShortcut(string fullPath, string url);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_IsInternetEnabled();

        /// <summary>
        /// forOtherProcess: 0 for this program, 1 for desktop programs in general.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWWAPI_IsDeniedLocationService(int forOtherProcess);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWWAPI_Free(IntPtr memory);
    }
}
