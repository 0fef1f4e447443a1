namespace Selnevel.IJ.Setup.Net.Cnwhdl.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Native methods of cnwhdl.dll, the HTTP downloader. Strings are UTF-16.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// cnwhdl.dll (64-bit)
        /// </summary>
        private const string CNWHDLDLL = @"x64\cnwhdl.dll";

        /// <summary>
        /// Progress of a download, as reported to the callback.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct TagDownloadStateInfo
        {
            public IntPtr Instance;
            public ulong CurrentSize;
            public ulong TotalSize;
            public CnwhdlDownloadState DownloadState;
            public uint HttpStateCode;
        }

        /// <summary>
        /// Called on the downloading thread as data arrives and once when the download ends.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void DownloadCallback(IntPtr arg, ref TagDownloadStateInfo stateInfo);

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWHDL_CreateInstance();

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWHDL_DestroyInstance(IntPtr instance);

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwhdlError CNWHDL_SetCredential(IntPtr instance, string username, string password);

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_SetSecureProtocol(IntPtr instance, ulong secureProtocolSetting);

        /// <summary>
        /// Downloads url to outputPath and returns when the download has ended.
        /// </summary>
        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwhdlError CNWHDL_StartDownload(IntPtr instance, string userAgent, string url, string outputPath, DownloadCallback callback, IntPtr arg);

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_CancelDownload(IntPtr instance);
    }
}
