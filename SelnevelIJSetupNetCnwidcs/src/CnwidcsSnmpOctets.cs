/*
 * Holds serializable, get-only managed copies of the three interop structs defined in
 * CnwidcsStructure. Each constructor copies its struct's fields one by one. CnwidcsSnmpOidValue
 * also wraps its nested octets struct in a CnwidcsSnmpOctets, so callers see interfaces only and
 * never the marshaling structs.
 */
namespace Selnevel.IJ.Setup.Net.Cnwidcs
{
    using System;

    using Selnevel.IJ.Setup.Core.IDllWrappers;

    [Serializable]
    internal class CnwidcsSnmpOctets : ICnwidcsSnmpOctets
    {
        public UInt32 Len { get; private set; }

        /// <summary>
        /// Only the address is copied, not the bytes it points to, so Len and Ptr together describe
        /// a buffer owned elsewhere.
        /// </summary>
        public IntPtr Ptr { get; private set; }

        public CnwidcsSnmpOctets(CnwidcsStructure.TagSnmpOctets tagSmnpOctets)
        {
            Len = tagSmnpOctets.Len;
            Ptr = tagSmnpOctets.Ptr;
        }
    }

    [Serializable]
    internal class CnwidcsSnmpOidValue : ICnwidcsSnmpOidValue
    {
        public String OidStr { get; private set; }

        public Byte Syntax { get; private set; }

        public ICnwidcsSnmpOctets Value { get; private set; }

        public CnwidcsSnmpOidValue(CnwidcsStructure.TagSnmpOidValue tagSnmpOidValue)
        {
            OidStr = tagSnmpOidValue.OidStr;
            Syntax = tagSnmpOidValue.Syntax;
            // Wrapping the nested struct lets Value be exposed as ICnwidcsSnmpOctets.
            Value = new CnwidcsSnmpOctets(tagSnmpOidValue.Value);
        }
    }

    [Serializable]
    internal class CnwidcsIpAddressInfo : ICnwidcsIpAddressInfo
    {
        public String HostAddrSrt { get; private set; }

        public String SendAddrSrt { get; private set; }

        public UInt32 HostNicIndex { get; private set; }

        public CnwidcsIpAddressInfo(CnwidcsStructure.TagIpAddressInfo tagIpAddressInfo)
        {
            HostAddrSrt = tagIpAddressInfo.HostAddrSrt;
            SendAddrSrt = tagIpAddressInfo.SendAddrSrt;
            HostNicIndex = tagIpAddressInfo.HostNicIndex;
        }
    }
}
