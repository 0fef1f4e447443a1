namespace Selnevel.IJ.Setup.Net.Evroro.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Native methods of evroro.dll, as the full-trust library (SelnevelIJSmartConnectFullTrustLibrary) declares them.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// evroro.dll (64-bit)
        /// </summary>
        private const string EVRORODLL = @"x64\evroro.dll";

        /// <summary>
        /// One found printer; the layout is the native one (Pack 4, ANSI character arrays).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        internal struct TagSearchPrinterInfo
        {
            public int NicIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string IpAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            public string MacAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string SerialNumberStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ModelName;
            public int DeviceType;
            public int CurrentConnectMode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string DeviceId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string BonjourName;
            public bool IsUnicast;
            public bool IsSameSegment;
        }

        /// <summary>
        /// Called by the search for each printer that answers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void SearchCallback(IntPtr arg, ref TagSearchPrinterInfo printerInfo);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWNSCH_CreateInstance();

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWNSCH_DestroyInstance(IntPtr instance);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern EvroroError CNWNSCH_OptSetting(IntPtr instance, EvroroSettingFlag settingFlag, uint settingInfo);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern EvroroError CNWNSCH_Search(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv4Address, [MarshalAs(UnmanagedType.FunctionPtr)] SearchCallback callback, IntPtr arg);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern EvroroError CNWNSCH_SearchByIpv6(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv6Address, [MarshalAs(UnmanagedType.FunctionPtr)] SearchCallback callback, IntPtr arg);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWNSCH_CancelSearch(IntPtr instance);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern EvroroError CNWNSCH_EnumSearchInfo(IntPtr instance, IntPtr searchPrinterInfoList, ref uint ioSize);

        [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern EvroroError CNWNSCH_SetCommunityNameByFile(IntPtr instance);
    }
}
