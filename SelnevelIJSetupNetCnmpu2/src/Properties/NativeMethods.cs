using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnmpu2.Properties
{
    /// <summary>
    /// A container for native methods.
    /// </summary>
    internal static class NativeMethods
    {
        #region Private Constants

        /// <summary>
        /// Both paths are relative, so the library is loaded from the x86 or x64 subfolder beside
        /// the application, chosen by Environment.Is64BitProcess in the wrapper. Calling a 32-bit
        /// import from a 64-bit process would fail to load the library.
        /// </summary>
        private const string CNMPU2DLL = @"x86\cnmpu2.dll";

        /// <summary>
        /// On x64 the runtime uses the single platform calling convention, so the StdCall setting
        /// on the 64-bit imports behaves the same as Cdecl there.
        /// </summary>
        private const string CNMPU2DLL64 = @"x64\cnmpu2.dll";
        #endregion Private Constants
        #region Native methods of Win32 C++ DLL

        /// <summary>
        /// pu2 communication open
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2Open")]
        internal static extern IntPtr CNMPU2_pu2Open();

        /// <summary>
        /// pu2 communication close
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2Close")]
        internal static extern Cnmpu2Error CNMPU2_pu2Close(IntPtr handle);

        /// <summary>
        /// Set network interface for pu2
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2SetIF")]
        internal static extern Cnmpu2Error CNMPU2_pu2SetIF(IntPtr handle, Cnmpu2IfType ifType);

        /// <summary>
        /// Configure IP address using socket and port for pu2
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2SetIP")]
        internal static extern Cnmpu2Error CNMPU2_pu2SetIP(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string address);

        /// <summary>
        /// Configure URL for pu2
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2SetUrl")]
        internal static extern Cnmpu2Error CNMPU2_pu2SetUrl(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string url);

        /// <summary>
        /// pu2 Send data
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2Write")]
        internal static extern Cnmpu2Error CNMPU2_pu2Write(IntPtr handle,
            IntPtr sendBuffer,
            int bufferSize,
            Cnmpu2Bool needContinue);

        /// <summary>
        /// pu2 Receive data
        /// </summary>
        [DllImport(CNMPU2DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "pu2Read")]
        internal static extern Cnmpu2Error CNMPU2_pu2Read(IntPtr handle,
            IntPtr recvBuffer,
            ref int bufferSize,
            ref Cnmpu2Bool needContinue);

        #endregion Native methods

        #region Native methods of 64bit Win32 C++ DLL
        /// <summary>
        /// pu2 communication open
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2Open")]
        internal static extern IntPtr CNMPU2_pu2Open64();

        /// <summary>
        /// pu2 communication close
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2Close")]
        internal static extern Cnmpu2Error CNMPU2_pu2Close64(IntPtr handle);

        /// <summary>
        /// Set network interface for pu2
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2SetIF")]
        internal static extern Cnmpu2Error CNMPU2_pu2SetIF64(IntPtr handle, Cnmpu2IfType ifType);

        /// <summary>
        /// Configure IP address using socket and port for pu2
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2SetIP")]
        internal static extern Cnmpu2Error CNMPU2_pu2SetIP64(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string address);

        /// <summary>
        /// Configure URL for pu2
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2SetUrl")]
        internal static extern Cnmpu2Error CNMPU2_pu2SetUrl64(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string url);

        /// <summary>
        /// pu2 Send data
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2Write")]
        internal static extern Cnmpu2Error CNMPU2_pu2Write64(IntPtr handle,
            IntPtr sendBuffer,
            int bufferSize,
            Cnmpu2Bool needContinue);
        /// <summary>
        /// pu2 Receive data
        /// </summary>
        [DllImport(CNMPU2DLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "pu2Read")]
        internal static extern Cnmpu2Error CNMPU2_pu2Read64(IntPtr handle,
            IntPtr recvBuffer,
            ref int bufferSize,
            ref Cnmpu2Bool needContinue);

        #endregion Native methods of 64bit Win32 C++ DLL
    }
}
