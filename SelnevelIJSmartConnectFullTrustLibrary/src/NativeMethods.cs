namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Communication tyep for ip address.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    internal struct TagIpAddressInfo
    {
        /// <summary>
        /// The send address.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _sendAddrSrt;

        /// <summary>
        /// The host's address.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _hostAddrSrt;

        /// <summary>
        /// The index of network interface in the host.
        /// </summary>
        public uint _hostNicIndex;
    }

    /// <summary>
    /// This class is a wrapper for the underlying unmanaged Native code.
    /// </summary>
    internal static class NativeMethods
    {
        private const string CNWIDUSDLL = @"..\nativelib\x64\cnwidus.dll";

        #region SNMP
        /// <summary>
        /// Create a new packet instance.
        /// </summary>
        /// <param name="snmpVersion">SNMP version of the packet.</param>
        /// <returns>A new packet handle</returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWIDUS_CreatePacket(int snmpVersion);

        /// <summary>
        /// Destroy a exist packet instance.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWIDUS_DestroyPacket(IntPtr packetInstance);

        /// <summary>
        /// Sets a command.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="command">The command code.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_SetCommand(IntPtr packetInstance, Byte command);

        /// <summary>
        /// Adds a Oid.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="oid">The TagSnmpOidValue instance which contains Oid.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_AddOid(IntPtr packetInstance, [In, MarshalAs(UnmanagedType.LPStruct)] TagSnmpOidValue oid);

        /// <summary>
        /// Gets the count of Oids.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <returns>The count of Oids</returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDUS_GetOidCount(IntPtr packetInstance);

        /// <summary>
        /// Gets a Oid.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="index">contains Oid.</param>
        /// <param name="outOid">An out TagSnmpOidValue pointer.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_GetOid(IntPtr packetInstance, uint index,
            out IntPtr outOid);

        /// <summary>
        /// Converts SNMP octets to int.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="octets">The TagSmnpOctets instance which contains char buffer and its length.</param>
        /// <param name="outIntValue">An out int pointer.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_OctetsToInt(IntPtr packetInstance, [In, MarshalAs(UnmanagedType.LPStruct)] TagSmnpOctets octets,
            out IntPtr outIntValue);

        /// <summary>
        /// Converts SNMP octets to unsigned int.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="octets">The TagSmnpOctets instance which contains char buffer and its length.</param>
        /// <param name="outUnsignedIntValue">An out int pointer.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_OctetsToUnsignedInt(IntPtr packetInstance, [In, MarshalAs(UnmanagedType.LPStruct)] TagSmnpOctets octets,
            out IntPtr outUnsignedIntValue);

        /// <summary>
        /// Converts signed int to SNMP octets.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="intValue">A int value.</param>
        /// <param name="outOctets">An out TagSmnpOctets pointer.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_IntToOctets(IntPtr packetInstance, int intValue,
            out IntPtr outOctets);

        /// <summary>
        /// Converts unsigned int to SNMP octets.
        /// </summary>
        /// <param name="packetInstance">The packet's handle inside.</param>
        /// <param name="uintValue">A unsigned int value.</param>
        /// <param name="outOctets">An out TagSmnpOctets pointer.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_UnsignedIntToOctets(IntPtr packetInstance, uint uintValue,
            out IntPtr outOctets);
        #endregion

        #region Network Communication
        /// <summary>
        /// Creates a new communication instance.
        /// </summary>
        /// <param name="ipInfo">The TagIpAddressInfo instance which contains ip address data.</param>
        /// <returns>A new communication handle</returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWIDUS_CreateCommInstance(ref TagIpAddressInfo ipInfo);

        /// <summary>
        /// Destroy a exist communication instance.
        /// </summary>
        /// <param name="commInstance">The communication's handle inside.</param>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWIDUS_DestroyUsbInstance(IntPtr commInstance);

        /// <summary>
        /// Sets a receiving timeout.
        /// </summary>
        /// <param name="commInstance">The communication's handle inside.</param>
        /// <param name="sockTimeout">Receiving timeout in seconds.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_SetCommTimeOut(IntPtr commInstance, uint sockTimeout);

        /// <summary>
        /// This function is optional to use. If the network is connected with IPv4, and multicast data
        /// seems to be blocked by a router or any layer 3 device, then this function could be a solution to pass
        /// through the router.
        /// </summary>
        /// <param name="commInstance">The communication's handle inside.</param>
        /// <param name="ttl">TTL value for accessing the another the network.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_SetMulticastTtl(IntPtr commInstance, uint ttl);

        /// <summary>
        /// Communicates with printer.
        /// </summary>
        /// <remarks>
        /// Need to call this API after CNWIDUS_CreatePacket, CNWIDUS_CreateUsbInstance, CNWIDUS_SetCommand and CNWIDUS_AddOid
        /// </remarks>
        /// <param name="usbInstance">The communication's handle.</param>
        /// <param name="sendPacketInstance">Send packet handle.</param>
        /// <param name="recvPacketInstance">Receive packet handle.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_Comm(IntPtr usbInstance, IntPtr sendPacketInstance, IntPtr recvPacketInstance);

        /// <summary>
        /// Sets a user.
        /// </summary>
        /// <param name="commInstance">The communication's handle inside.</param>
        /// <param name="userName">User name.</param>
        /// <param name="authAlg">Authentication algorithm.</param>
        /// <param name="authPass">Authentication password.</param>
        /// <param name="privAlg">Privacy algorithm.</param>
        /// <param name="privPass">Privacy password.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_SetUsm(IntPtr commInstance, [MarshalAs(UnmanagedType.LPStr)] string userName,
            int authAlg, TagSmnpOctets authPass, int privAlg, TagSmnpOctets privPass);

        /// <summary>
        /// If you have the valid management context for SNMPv3, then call this function.
        /// </summary>
        /// <param name="commInstance">The communication's handle inside.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_DiscoveryV3(IntPtr commInstance);

        /// <summary>
        /// Gets a list consisting of search result.
        /// </summary>
        /// <param name="outSearchInfoList">An out TSearchInfo pointer.</param>
        /// <returns></returns>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDUS_Search(out IntPtr outSearchInfoList);

        // For USB Start
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CNWIDUS_CreateUsbInstance(IntPtr SearchInfo);
        /// <summary>
        /// The USB instance is built from a SearchInfo pointer obtained from the CNWIDUS_Search
        /// list, so that list has to stay valid until this instance exists. The timeout is a 32-bit
        /// unsigned value, so negative values cannot be passed.
        /// </summary>
        [DllImport(CNWIDUSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CNWIDUS_ERROR_CODE CNWIDUS_SetUsbTimeout(IntPtr usbInstance, UInt32 sockTimeout);
        #endregion
    }

    /// <summary>
    /// Communication tyep for network interface.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    internal struct TagIfInfo
    {
        /// <summary>
        /// The address of network interface in the host.
        /// </summary>
        public uint _ifIndex;

        /// <summary>
        /// The address of MAC.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _macAddressStr;

        /// <summary>
        /// True if network interface is enable; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isEnable;

        /// <summary>
        /// True if IPv4 is enable; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isIpv4Enable;

        /// <summary>
        /// True if DHCP is enable; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isDhcpv4Enable;

        /// <summary>
        /// The number of IPv4 address.
        /// </summary>
        public uint _ipv4AddressCount;

        /// <summary>
        /// The list of IPv4 address.
        /// </summary>
        public IntPtr _ipv4AddressList;

        /// <summary>
        /// The number of IPv4 router.
        /// </summary>
        public uint _ipv4RouterCount;

        /// <summary>
        /// The list of IPv4 routers.
        /// </summary>
        public IntPtr _ipv4RouterList;

        /// <summary>
        /// True if IPv6 is enable; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isIpv6Enable;

        /// <summary>
        /// The number of IPv6 address.
        /// </summary>
        public uint _ipv6AddressCount;

        /// <summary>
        /// The list of IPv6 address.
        /// </summary>
        public IntPtr _ipv6AddressList;

        /// <summary>
        /// The number of IPv6 routers.
        /// </summary>
        public uint _ipv6RouterCount;

        /// <summary>
        /// The list of IPv6 routers.
        /// </summary>
        public IntPtr _ipv6RouterList; // TagIpv6RouterInfo

        /// <summary>
        /// True is this network interface is Wireless LAN; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isWlan;

        /// <summary>
        /// True if the power of Wireless LAN is enable; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isPowerOnWlan;

        /// <summary>
        /// True if this network interface is connecting; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isConnectWlan;

        /// <summary>
        /// The connecting SSID pointer.
        /// </summary>
        public IntPtr _connectSsidStr;

        /// <summary>
        /// The connecting channel number.
        /// </summary>
        public uint _connectChannel;

        /// <summary>
        /// True if this network interface is Bluetooth; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isBluetooth;
    };

    /// <summary>
    /// Communication tyep for AP.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    internal struct TagApInfo
    {
        /// <summary>
        /// The SSID pointer.
        /// </summary>
        public IntPtr _ssidStr;

        /// <summary>
        /// The BSSID address.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _bssidStr;

        /// <summary>
        /// The channel number.
        /// </summary>
        public uint _channel;

        /// <summary>
        /// The received signal strength.
        /// </summary>
        public int _rssi;

        /// <summary>
        /// The noise.
        /// </summary>
        public int _noise;
    };

    /// <summary>
    /// Communication tyep for router of IPv4.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    internal struct TagIpv4RouterInfo
    {
        /// <summary>
        /// The IPv4 address of router.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _ipv4RouterAddressStr;

        /// <summary>
        /// True if DHCP of router is enable; otherwise, false.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isDhcpv4Enable;
    };

    /// <summary>
    /// Communication tyep for IPv6 address.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    internal struct TagIpv6AddressInfo
    {
        /// <summary>
        /// The IPv6 address.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _ipv6AddressStr;

        /// <summary>
        /// The prefile length.
        /// </summary>
        public uint _ipv6PrefixLength;
    };

    /// <summary>
    /// Communication tyep for IPv6 router.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    internal struct TagIpv6RouterInfo
    {
        /// <summary>
        /// The IPv6 address of router.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _ipv6RouterAddressStr;
    }
}
