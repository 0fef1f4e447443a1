namespace Selnevel.IJ.Setup.Net.Cnwidif.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Native methods and structures of cnwidif.dll, as the full-trust library (SelnevelIJSmartConnectFullTrustLibrary) declares them.
    /// Lists and strings the DLL returns belong to the instance and are valid until it is destroyed.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// cnwidif.dll (64-bit)
        /// </summary>
        private const string CNWIDIFDLL = @"x64\cnwidif.dll";

        [StructLayout(LayoutKind.Sequential)]
        internal struct TagIfInfo
        {
            public uint IfIndex;
            [MarshalAs(UnmanagedType.LPStr)]
            public string MacAddressStr;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsEnable;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsIpv4Enable;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsDhcpv4Enable;
            public uint Ipv4AddressCount;
            public IntPtr Ipv4AddressList;
            public uint Ipv4RouterCount;
            public IntPtr Ipv4RouterList;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsIpv6Enable;
            public uint Ipv6AddressCount;
            public IntPtr Ipv6AddressList;
            public uint Ipv6RouterCount;
            public IntPtr Ipv6RouterList;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsWlan;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsPowerOnWlan;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsConnectWlan;
            /// <summary>
            /// SSID, UTF-8, up to 32 bytes.
            /// </summary>
            public IntPtr ConnectSsidStr;
            public uint ConnectChannel;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsBluetooth;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct TagApInfo
        {
            /// <summary>
            /// SSID, UTF-8, up to 32 bytes.
            /// </summary>
            public IntPtr SsidStr;
            [MarshalAs(UnmanagedType.LPStr)]
            public string BssidStr;
            public uint Channel;
            public int Rssi;
            public int Noise;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagIpv4AddressInfo
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string Ipv4AddressStr;
            [MarshalAs(UnmanagedType.LPStr)]
            public string Ipv4NetMaskAddressStr;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsDhcpv4Enable;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct TagIpv4RouterInfo
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string Ipv4RouterAddressStr;
            [MarshalAs(UnmanagedType.U1)]
            public bool IsDhcpv4Enable;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct TagIpv6AddressInfo
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string Ipv6AddressStr;
            public uint Ipv6PrefixLength;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct TagIpv6RouterInfo
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string Ipv6RouterAddressStr;
        }

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWIDIF_CreateInstance();

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWIDIF_DestroyInstance(IntPtr instance);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_SetTimeout(IntPtr instance, uint timeoutMillis, int type);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDIF_GetIfInfo(IntPtr instance, out IntPtr outInfoList);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDIF_GetApInfo(IntPtr instance, uint ifIndex, byte[] ssidStr, out IntPtr outInfoList);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDIF_GetSecurity(IntPtr instance, uint ifIndex, byte[] ssidStr, out IntPtr outSecurityList);

        /// <summary>
        /// The password comes back as UTF-16.
        /// </summary>
        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_GetPassword(IntPtr instance, uint ifIndex, byte[] ssidStr, out IntPtr outPassword);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_GetWepPassword(IntPtr instance, uint ifIndex, byte[] ssidStr, out IntPtr outPassword, out int outKeyIndex);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidifError CNWIDIF_ConnectAp(IntPtr instance, uint ifIndex, byte[] ssidStr, [MarshalAs(UnmanagedType.LPStr)] string bssidStr, [MarshalAs(UnmanagedType.LPStr)] string password, bool isTemporary);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_DisconnectAp(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_DhcpV4LeaseObtain(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_EnableDhcpV4(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_BackupIpv4ManualAddress(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_RestoreIpv4ManualAddress(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CNWIDIF_Ping(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_DisableNetworkLocationWizard(IntPtr instance);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidifError CNWIDIF_RestoreNetworkLocationWizard(IntPtr instance);

        [DllImport(CNWIDIFDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDIF_GetSignalQuality(IntPtr instance, uint ifIndex, byte[] ssidStr, out IntPtr outSignalQualityList);
    }
}
