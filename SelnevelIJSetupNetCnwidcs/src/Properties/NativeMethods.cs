/*
 * Declares P/Invoke bindings to a native library that builds packets, converts integers to and
 * from octet buffers, and runs exchanges over a communication instance. Every entry point is
 * declared twice with the same native name: the first set loads the x86 DLL and the second, with a
 * 64 suffix on each managed name, loads the x64 DLL. Callers must pick the set that matches the
 * process bitness and use it throughout. Native objects travel as IntPtr handles: a packet comes
 * from CnwidcsCreatePacket and a comm instance from CnwidcsCreateCommInstance. Both are passed to
 * the setters, getters and CnwidcsComm, and each is released with its matching Destroy call.
 */
using System;
using System.Runtime.InteropServices;
using IDllWrappers = Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwidcs.Properties
{
    /// <summary>
    /// Native methods
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Relative path with an architecture subfolder, so the DLL is only found if that subfolder
        /// is reachable from where the loader searches. The runtime resolves a DllImport library on
        /// the first call of one of its methods, not when the class loads, so a 64-bit process that
        /// calls only the 64 set never tries to load this file.
        /// </summary>
        private const string CNWIDCSDLL = @"x86\cnwidcs.dll";
        /// <summary>
        /// Uses a different file name from the x86 library as well as a different folder. Loading
        /// either DLL into a process of the other bitness fails with BadImageFormatException on the
        /// first call.
        /// </summary>
        private const string CNWIDCSDLL64 = @"x64\cnwidcs6.dll";

        #region 32 Bit
        /// <summary>
        /// Returns an opaque native packet handle that the caller owns and must pass to
        /// CnwidcsDestroyPacket once it is done. The int version value is passed through as is.
        /// StdCall matters only in the 32-bit process, because x64 has a single calling convention.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_CreatePacket")]
        internal static extern IntPtr CnwidcsCreatePacket(int snmpVersion);

        /// <summary>
        /// Releases the packet behind the handle. The handle must not be used with any other call
        /// afterwards, including as the send or receive packet of CnwidcsComm.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_DestroyPacket")]
        internal static extern void CnwidcsDestroyPacket(IntPtr packetInstance);

        /// <summary>
        /// The string is marshaled as a null-terminated ANSI buffer. With BestFitMapping off and
        /// ThrowOnUnmappableChar on, a character the ANSI code page cannot hold makes the call
        /// throw instead of being silently replaced by a look-alike character.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetCommunityName", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetCommunityName(IntPtr packetInstance, [MarshalAs(UnmanagedType.LPStr)] string communityName);

        /// <summary>
        /// Like the other setters, this reports its outcome through the returned
        /// CNWIDCS_ERROR_CODE, which is marshaled as the enum's underlying integer, rather than by
        /// throwing.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetMsgId")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetMsgId(IntPtr packetInstance, int msgId);

        /// <summary>
        /// The out value is pointer-sized and is written by the native side. SetLastError is false,
        /// so Marshal.GetLastWin32Error read after this call does not describe it.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetMsgId", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetMsgId(IntPtr packetInstance, out IntPtr outMsgId);

        /// <summary>
        /// A C# bool parameter is marshaled by default as a 4-byte Win32 BOOL, so true arrives as a
        /// nonzero int.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_EnableReportableFlag")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsEnableReportableFlag(IntPtr packetInstance, bool enable);

        /// <summary>
        /// Uses the same ANSI marshaling and unmappable-character rule as CnwidcsSetCommunityName.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetContextName", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetContextName(IntPtr packetInstance, [MarshalAs(UnmanagedType.LPStr)] string contextName);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetCommand", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetCommand(IntPtr packetInstance, byte command);

        /// <summary>
        /// Reads the command back as a pointer-sized out value, while CnwidcsSetCommand takes a
        /// single byte, so the caller must narrow the result itself.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetCommand", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetCommand(IntPtr packetInstance, out IntPtr outCommand);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetRequestId")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetRequestId(IntPtr packetInstance, int requestId);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetRequestId", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetRequestId(IntPtr packetInstance, out IntPtr outRequestId);

        /// <summary>
        /// The status and the index read by the next call come from the packet handle passed in.
        /// Reading them is therefore only meaningful on the packet that CnwidcsComm filled as its
        /// receive packet.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetErrorStatus", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetErrorStatus(IntPtr packetInstance, out IntPtr outErrorStatus);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetErrorIndex", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetErrorIndex(IntPtr packetInstance, out IntPtr outErrorStatus);

        /// <summary>
        /// Takes the OID as a raw pointer, so the caller supplies unmanaged memory and must keep it
        /// valid for at least the duration of the call.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_AddOid")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsAddOid(IntPtr packetInstance, IntPtr oid);

        /// <summary>
        /// Returns the count directly as an int instead of an error code, so a failure cannot be
        /// told apart from the value itself here.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetOidCount", SetLastError = false)]
        internal static extern int CnwidcsGetOidCount(IntPtr packetInstance);

        /// <summary>
        /// The index is a uint while CnwidcsGetOidCount returns an int, so a loop bounded by the
        /// count needs a cast; for example, a count of 3 gives the indexes 0u, 1u and 2u. The OID
        /// comes back as a pointer into native memory.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetOid", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetOid(IntPtr packetInstance, uint index, out IntPtr outOid);

        /// <summary>
        /// Decodes the octet buffer behind octetsPtr into a signed int. Its sibling decodes into a
        /// uint, and the caller picks the one that matches how the value is meant to be read.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_OctetsToInt")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsOctetsToInt(IntPtr packetInstance, IntPtr octetsPtr, out int oInt);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_OctetsToUnsignedInt")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsOctetsToUnsignedInt(IntPtr packetInstance, IntPtr octetsPtr, out uint oUint);

        /// <summary>
        /// Encodes in the opposite direction from CnwidcsOctetsToInt and hands back a native
        /// pointer to the octets, which the caller can then pass to calls that take an IntPtr, such
        /// as CnwidcsAddOid.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_IntToOctets")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsIntToOctets(IntPtr packetInstance, int intValue, out IntPtr outOctets);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_UnsignedIntToOctets")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsUnsignedIntToOctets(IntPtr packetInstance, uint uintValue, out IntPtr outOctets);

        /// <summary>
        /// The structure is passed by ref, so the native side receives a pointer to it, and the
        /// managed field layout must match what the DLL reads. The returned comm handle is owned by
        /// the caller until CnwidcsDestroyCommInstance.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_CreateCommInstance")]
        internal static extern IntPtr CnwidcsCreateCommInstance(ref CnwidcsStructure.TagIpAddressInfo ipInfo);

        /// <summary>
        /// Releases the comm instance. Packet handles used with it are separate objects and still
        /// need their own CnwidcsDestroyPacket calls.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_DestroyCommInstance")]
        internal static extern void CnwidcsDestroyCommInstance(IntPtr commInstance);

        /// <summary>
        /// Both this setting and the multicast TTL below act on the comm instance rather than on a
        /// packet. Each subsequent CnwidcsComm on that instance runs with them, so they need to be
        /// set before the exchange.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetCommTimeOut")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetCommTimeOut(IntPtr commInstance, uint sockTimeout);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetMulticastTtl")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetMulticastTtl(IntPtr commInstance, uint ttl);

        /// <summary>
        /// Needs a comm instance plus two packet handles, one to send and one to receive into, and
        /// all three must already exist. After this call, the receive packet is what the getters
        /// above read from.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_Comm")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsComm(IntPtr commInstance, IntPtr sendPacketInstance, IntPtr recvPacketInstance);

        /// <summary>
        /// Only the user name is marshaled by the runtime, as ANSI. The two passwords are raw
        /// pointers that the caller must place in unmanaged memory and keep valid during the call,
        /// and the two algorithm selectors are passed as plain ints.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetUsm", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetUsm(IntPtr commInstance, [MarshalAs(UnmanagedType.LPStr)] string userName, int authAlg, IntPtr authPass, int privAlg, IntPtr privPass);

        /// <summary>
        /// Takes only the comm instance, so any user settings from CnwidcsSetUsm are applied
        /// through that same instance.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_DiscoveryV3")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsDiscoveryV3(IntPtr commInstance);
        #endregion 32 Bit

        #region 64 Bit
        /// <summary>
        /// Same native entry point as CnwidcsCreatePacket but bound to the x64 DLL. A handle from
        /// this set exists only in that module, so it must be passed only to other members of this
        /// set.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_CreatePacket")]
        internal static extern IntPtr CnwidcsCreatePacket64(int snmpVersion);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_DestroyPacket")]
        internal static extern void CnwidcsDestroyPacket64(IntPtr packetInstance);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetCommunityName", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetCommunityName64(IntPtr packetInstance, [MarshalAs(UnmanagedType.LPStr)] string communityName);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetMsgId")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetMsgId64(IntPtr packetInstance, int msgId);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetMsgId", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetMsgId64(IntPtr packetInstance, out IntPtr outMsgId);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_EnableReportableFlag")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsEnableReportableFlag64(IntPtr packetInstance, bool enable);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetContextName", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetContextName64(IntPtr packetInstance, [MarshalAs(UnmanagedType.LPStr)] string contextName);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetCommand", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetCommand64(IntPtr packetInstance, byte command);

        /// <summary>
        /// In this process IntPtr out values are 8 bytes wide instead of 4. Reading them back with
        /// ToInt32 truncates any value above 2,147,483,647 with an OverflowException rather than
        /// wrapping.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetCommand", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetCommand64(IntPtr packetInstance, out IntPtr outCommand);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetRequestId")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetRequestId64(IntPtr packetInstance, int requestId);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetRequestId", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetRequestId64(IntPtr packetInstance, out IntPtr outRequestId);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetErrorStatus", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetErrorStatus64(IntPtr packetInstance, out IntPtr outErrorStatus);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetErrorIndex", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetErrorIndex64(IntPtr packetInstance, out IntPtr outErrorStatus);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_AddOid")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsAddOid64(IntPtr packetInstance, IntPtr oid);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetOidCount", SetLastError = false)]
        internal static extern int CnwidcsGetOidCount64(IntPtr packetInstance);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_GetOid", SetLastError = false)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsGetOid64(IntPtr packetInstance, uint index, out IntPtr outOid);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_OctetsToInt")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsOctetsToInt64(IntPtr packetInstance, IntPtr octetsPtr, out int oInt);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_OctetsToUnsignedInt")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsOctetsToUnsignedInt64(IntPtr packetInstance, IntPtr octetsPtr, out uint oUint);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_IntToOctets")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsIntToOctets64(IntPtr packetInstance, int intValue, out IntPtr outOctets);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_UnsignedIntToOctets")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsUnsignedIntToOctets64(IntPtr packetInstance, uint uintValue, out IntPtr outOctets);

        /// <summary>
        /// The structure is declared once and shared by both bindings, so its layout has to suit
        /// both the x86 and the x64 DLL.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_CreateCommInstance")]
        internal static extern IntPtr CnwidcsCreateCommInstance64(ref CnwidcsStructure.TagIpAddressInfo ipInfo);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_DestroyCommInstance")]
        internal static extern void CnwidcsDestroyCommInstance64(IntPtr commInstance);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetCommTimeOut")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetCommTimeOut64(IntPtr commInstance, uint sockTimeout);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetMulticastTtl")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetMulticastTtl64(IntPtr commInstance, uint ttl);

        /// <summary>
        /// Requires that the send and receive packets were both created by CnwidcsCreatePacket64
        /// and that the comm instance came from CnwidcsCreateCommInstance64.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_Comm")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsComm64(IntPtr commInstance, IntPtr sendPacketInstance, IntPtr recvPacketInstance);

        /// <summary>
        /// Follows the same marshaling rules as the 32-bit CnwidcsSetUsm, but the two password
        /// pointers are 8 bytes wide here, so they must come from the same 64-bit process memory.
        /// </summary>
        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_SetUsm", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsSetUsm64(IntPtr commInstance, [MarshalAs(UnmanagedType.LPStr)] string userName, int authAlg, IntPtr authPass, int privAlg, IntPtr privPass);

        [DllImport(Properties.NativeMethods.CNWIDCSDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWIDCS_DiscoveryV3")]
        internal static extern IDllWrappers.CNWIDCS_ERROR_CODE CnwidcsDiscoveryV364(IntPtr commInstance);
        #endregion 64 Bit
    }
}
