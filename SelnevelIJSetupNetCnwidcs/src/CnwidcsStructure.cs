/*
 * Declares the structs marshaled to and from the native library, with string fields passed as ANSI
 * null-terminated pointers (LPStr). Each struct has a constructor that builds it from the matching
 * interface, which is the reverse of the managed classes in CnwidcsSnmpOctets. A null interface
 * never throws: it yields null strings, zero numbers and IntPtr.Zero, so callers can pass a null
 * argument.
 */
namespace Selnevel.IJ.Setup.Net.Cnwidcs
{
    using System;
    using System.Runtime.InteropServices;

    using Selnevel.IJ.Setup.Core.IDllWrappers;

    internal static class CnwidcsStructure
    {
        /// <summary>
        /// 通信用のIP情報を受け渡す構造体
        /// </summary>
        [Serializable]
        internal struct TagIpAddressInfo
        {
            /// <summary>
            /// 通信先のIP
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string SendAddrSrt;
            /// <summary>
            /// 通信元のIP
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string HostAddrSrt;
            /// <summary>
            /// 通信元のIPユニークインデックス
            /// </summary>
            public uint HostNicIndex;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="iInfo"></param>
            internal TagIpAddressInfo(ICnwidcsIpAddressInfo iInfo)
            {
                // With a null iInfo, both strings become null, and LPStr marshals a null string as
                // a null pointer.
                this.SendAddrSrt = iInfo?.SendAddrSrt;
                this.HostAddrSrt = iInfo?.HostAddrSrt;
                // With a null iInfo, the index falls back to 0.
                HostNicIndex = (uint)(iInfo != null ? iInfo.HostNicIndex : 0);
            }
        }

        /// <summary>
        /// SNMPの通信で利用される情報を受け渡すための構造体
        /// </summary>
        [Serializable]
        internal struct TagSnmpOctets
        {
            /// <summary>
            /// パケットのサイズ
            /// </summary>
            public uint Len;

            /// <summary>
            /// パケットへのポインタ
            /// </summary>
            public IntPtr Ptr;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="iInfo"></param>
            internal TagSnmpOctets(ICnwidcsSnmpOctets iInfo)
            {
                // A null iInfo gives Len 0 and Ptr IntPtr.Zero, an empty octet string with no
                // buffer.
                Len = (uint)(iInfo != null ? iInfo.Len : 0);
                Ptr = (iInfo != null ? iInfo.Ptr : IntPtr.Zero);
            }
        }

        /// <summary>
        /// SNMP通信のOIDとその管理情報クラス
        /// </summary>
        [Serializable]
        internal struct TagSnmpOidValue
        {
            /// <summary>
            /// OID文字列
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string OidStr;

            /// <summary>
            /// Syntax
            /// </summary>
            public byte Syntax;

            /// <summary>
            /// 取得された値
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public TagSnmpOctets Value;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="iInfo"></param>
            internal TagSnmpOidValue(ICnwidcsSnmpOidValue iInfo)
            {
                // With a null iInfo, OidStr is null and Syntax is 0.
                this.OidStr = iInfo?.OidStr;
                this.Syntax = (iInfo != null ? iInfo.Syntax : (byte)0);

                // iInfo?.Value is null when iInfo or its Value is null, and the TagSnmpOctets
                // constructor maps that to Len 0 and IntPtr.Zero. UnmanagedType.Struct embeds Len
                // and Ptr inline in this struct's layout, not behind a pointer.
                this.Value = new TagSnmpOctets(iInfo?.Value);
            }
        }
    }
}
