/*
 * Wraps network-interface and access-point data coming from native code in serializable managed
 * objects. A sequential, ANSI-marshaled struct carries one IPv4 address entry, and each class
 * copies fields out of the struct passed to its constructor into settable properties. SSIDs arrive
 * separately as raw byte arrays and are decoded only when GetSsidString is called. That call turns
 * the bytes into text up to the first NUL and never throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Selnevel.IJ.SmartConnect.FullTrust.Common;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Sequential layout means field order here must match the native struct exactly; reordering or
    /// inserting a field would shift every later field during marshaling.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct TagIpv4AddressInfo : IEquatable<TagIpv4AddressInfo>
    {
        /// <summary>
        /// Each string marshals as a pointer to a NUL-terminated ANSI buffer, per the struct's
        /// CharSet, not as an inline array.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _ipv4AddressStr;
        [MarshalAs(UnmanagedType.LPStr)]
        public string _ipv4NetMaskAddressStr;
        /// <summary>
        /// U1 makes the bool occupy one byte, so it lines up with a one-byte native boolean rather
        /// than the default four-byte BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool _isDhcpv4Enable;

        public override bool Equals(object obj)
        {
            if (obj is TagIpv4AddressInfo objTagIpv4Address)
            {
                return Equals(objTagIpv4Address);
            }
            return false;
        }

        /// <summary>
        /// Equality looks only at the netmask string, so two entries with different addresses or
        /// DHCP flags but the same mask compare equal.
        /// </summary>
        public bool Equals(TagIpv4AddressInfo other)
        {
            return _ipv4NetMaskAddressStr == other._ipv4NetMaskAddressStr;
        }

        public override int GetHashCode()
        {
            // The hash uses the same single field as Equals, keeping the two consistent; the
            // default comparer gives a null mask a hash without throwing.
            return -272817230 + EqualityComparer<string>.Default.GetHashCode(_ipv4NetMaskAddressStr);
        }

        public static bool operator ==(TagIpv4AddressInfo left, TagIpv4AddressInfo right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TagIpv4AddressInfo left, TagIpv4AddressInfo right)
        {
            return !(left == right);
        }
    }

    [Serializable]
    internal class CnwidifIfInfo
    {

        /// <summary>
        /// Copies the scalar fields one by one. The four address and router lists stay null here,
        /// and the count properties come from the native struct, not from any list.
        /// </summary>
        public CnwidifIfInfo(TagIfInfo iInfo, byte[] connectSsidStr)
        {
            IfIndex = iInfo._ifIndex;
            MacAddressStr = iInfo._macAddressStr;
            IsEnable = iInfo._isEnable;
            IsIpv4Enable = iInfo._isIpv4Enable;
            IsDhcpv4Enable = iInfo._isDhcpv4Enable;
            Ipv4AddressCount = iInfo._ipv4AddressCount;
            Ipv4RouterCount = iInfo._ipv4RouterCount;
            IsIpv6Enable = iInfo._isIpv6Enable;
            Ipv6AddressCount = iInfo._ipv6AddressCount;
            Ipv6RouterCount = iInfo._ipv6RouterCount;
            IsWlan = iInfo._isWlan;
            IsPowerOnWlan = iInfo._isPowerOnWlan;
            IsConnectWlan = iInfo._isConnectWlan;
            ConnectSsidStr = connectSsidStr;
            ConnectChannel = iInfo._connectChannel;
            IsBluetooth = iInfo._isBluetooth;
        }

        public uint IfIndex { get; set; }

        public string MacAddressStr { get; set; }

        public bool IsEnable { get; set; }

        public bool IsIpv4Enable { get; set; }

        public bool IsDhcpv4Enable { get; set; }

        public uint Ipv4AddressCount { get; set; }

        /// <summary>
        /// Null until assigned; Ipv4AddressCount is stored separately and is not checked against
        /// this list.
        /// </summary>
        public List<CnwidifIpv4AddressInfo> Ipv4AddressList { get; set; }

        public uint Ipv4RouterCount { get; set; }

        public List<CnwidifIpv4RouterInfo> Ipv4RouterList { get; set; }

        public bool IsIpv6Enable { get; set; }

        public uint Ipv6AddressCount { get; set; }

        public List<CnwidifIpv6AddressInfo> Ipv6AddressList { get; set; }

        public uint Ipv6RouterCount { get; set; }

        public List<CnwidifIpv6RouterInfo> Ipv6RouterList { get; set; }

        public bool IsWlan { get; set; }

        public bool IsPowerOnWlan { get; set; }

        public bool IsConnectWlan { get; set; }

        public byte[] ConnectSsidStr { get; set; }

        public uint ConnectChannel { get; set; }

        public bool IsBluetooth { get; set; }

        /// <summary>
        /// Returns "" for a null or empty buffer, for a decoding failure, and when the bytes begin
        /// with NUL. Otherwise it returns the text before the first NUL.
        /// </summary>
        public string GetSsidString()
        {

            try
            {
                string ssid = "";
                if (ConnectSsidStr == null) return ssid; // must not be null, when ConnectSsidStr is null or empty.
                if (ConnectSsidStr.Length == 0) return ssid;
                // Always decodes as UTF-8, whatever the system ANSI code page used for the other
                // strings.
                string ssidAll = System.Text.Encoding.GetEncoding("UTF-8").GetString(ConnectSsidStr);
                if (string.IsNullOrEmpty(ssidAll)) return ssid; //ConnectSsidStr include "\0";
                // Keeps only the text before the first NUL, so trailing buffer padding is dropped;
                // for the bytes "Home\0\0", Split yields "Home", "", "" and index 0 gives "Home".
                ssid = ssidAll.Split('\0')[0];
                return ssid;
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed so callers always get a string.
                FullTrustTrace.TraceError(e.StackTrace, nameof(GetSsidString));
                FullTrustTrace.TraceError(e.Message, nameof(GetSsidString));
                return "";
            }
        }
    }

    [Serializable]
    public class CnwidifApInfo
    {
        /// <summary>
        /// Stores the raw SSID bytes as given, without copying them, and writes each scalar field
        /// to the info trace as the object is built.
        /// </summary>
        internal CnwidifApInfo(TagApInfo iInfo, byte[] ssid)
        {
            SsidStr = ssid;
            BssidStr = iInfo._bssidStr;
            Channel = iInfo._channel;
            Rssi = iInfo._rssi;
            Noise = iInfo._noise;
            if(SsidStr!=null)
            FullTrustTrace.TraceInfo($"Search AP info of SSID :{SsidStr}");
            if (BssidStr != null)
                FullTrustTrace.TraceInfo("Search AP info of BssidStr :" + BssidStr);
            FullTrustTrace.TraceInfo($"Search AP info of Channel :{Channel}");
            FullTrustTrace.TraceInfo($"Search AP info of Rssi :{Rssi}");
            FullTrustTrace.TraceInfo($"Search AP info of Noise :{Noise}");


        }

        /// <summary>
        /// Private, so outside code reads the SSID only through GetSsidString.
        /// </summary>
        private byte[] SsidStr { get; set; }

        public string BssidStr { get; set; }

        public uint Channel { get; set; }

        public int Rssi { get; set; }

        public int Noise { get; set; }
        /// <summary>
        /// Same decoding as the interface class: UTF-8, cut at the first NUL, and "" for null,
        /// empty or failing input.
        /// </summary>
        public string GetSsidString()
        {
            try
            {
                string ssid = "";
                if (SsidStr == null) return ssid; // must not be null, when SsidStr is null or empty.
                if (SsidStr.Length == 0) return ssid;
                string ssidAll = System.Text.Encoding.GetEncoding("UTF-8").GetString(SsidStr);
                if (string.IsNullOrEmpty(ssidAll)) return ssid; //SsidStr include "\0";
                ssid = ssidAll.Split('\0')[0];
                return ssid;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace, nameof(GetSsidString));
                FullTrustTrace.TraceError(e.Message, nameof(GetSsidString));
                return "";
            }
        }
    }

    [Serializable]
    internal class CnwidifIpv4AddressInfo
    {
        /// <summary>
        /// A plain field copy; unlike the struct, this class does not override equality, so
        /// instances compare by reference.
        /// </summary>
        internal CnwidifIpv4AddressInfo(TagIpv4AddressInfo iInfo)
        {
            Ipv4AddressStr = iInfo._ipv4AddressStr;
            Ipv4NetMaskAddressStr = iInfo._ipv4NetMaskAddressStr;
            IsDhcpv4Enable = iInfo._isDhcpv4Enable;
        }

        public string Ipv4AddressStr { get; set; }

        public string Ipv4NetMaskAddressStr { get; set; }

        public bool IsDhcpv4Enable { get; set; }
    }

    [Serializable]
    internal class CnwidifIpv4RouterInfo
    {
        public CnwidifIpv4RouterInfo(TagIpv4RouterInfo iInfo)
        {
            Ipv4RouterAddressStr = iInfo._ipv4RouterAddressStr;
            IsDhcpv4Enable = iInfo._isDhcpv4Enable;
        }

        public string Ipv4RouterAddressStr { get; set; }

        public bool IsDhcpv4Enable { get; set; }
    }

    [Serializable]
    internal class CnwidifIpv6AddressInfo
    {
        public CnwidifIpv6AddressInfo(TagIpv6AddressInfo iInfo)
        {
            Ipv6AddressStr = iInfo._ipv6AddressStr;
            // Copied as an unsigned count of leading bits; no range check against 128 is made
            // here.
            Ipv6PrefixLength = iInfo._ipv6PrefixLength;
        }

        public string Ipv6AddressStr { get; set; }

        public uint Ipv6PrefixLength { get; set; }
    }

    [Serializable]
    internal class CnwidifIpv6RouterInfo
    {
        public CnwidifIpv6RouterInfo(TagIpv6RouterInfo iInfo)
        {
            Ipv6RouterAddressStr = iInfo._ipv6RouterAddressStr;
        }

        public string Ipv6RouterAddressStr { get; set; }
    }

}
