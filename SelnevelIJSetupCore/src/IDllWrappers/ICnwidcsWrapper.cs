/*
 * Declares SNMP access through two handle kinds: packets, made by CreatePacket and freed by
 * DestroyPacket, and communication instances, made by CreateCommInstance for a printer and host
 * address and freed by DestroyCommInstance. Packets carry names, command, IDs and OIDs, and Comm
 * joins a comm instance with a send packet and a receive packet. Most calls return a
 * CNWIDCS_ERROR_CODE.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// For accessing cnwidcs.dll.
    /// </summary>
    public interface ICnwidcsWrapper
    {
        /// <summary>
        /// The packet handle from CreatePacket is the first argument of every packet call, the
        /// octet conversions included.
        /// </summary>
        nint CreatePacket(int snmpVersion);
        void DestroyPacket(nint packetInstance);

        CNWIDCS_ERROR_CODE SetCommunityName(nint packetInstance, string communityName);
        CNWIDCS_ERROR_CODE SetMsgId(nint packetInstance, int msgId);
        /// <summary>
        /// The getters return their value through an out nint rather than a typed value.
        /// </summary>
        CNWIDCS_ERROR_CODE GetMsgId(nint packetInstance, out nint outMsgId);
        CNWIDCS_ERROR_CODE EnableReportableFlag(nint packetInstance, bool enable);
        CNWIDCS_ERROR_CODE SetContextName(nint packetInstance, string contextName);
        CNWIDCS_ERROR_CODE SetCommand(nint packetInstance, byte command);
        CNWIDCS_ERROR_CODE GetCommand(nint packetInstance, out nint outCommand);
        CNWIDCS_ERROR_CODE SetRequestId(nint packetInstance, int requestId);
        CNWIDCS_ERROR_CODE GetRequestId(nint packetInstance, out nint outRequestId);
        CNWIDCS_ERROR_CODE GetErrorStatus(nint packetInstance, out nint outErrorStatus);
        CNWIDCS_ERROR_CODE GetErrorIndex(nint packetInstance, out nint outErrorStatus);
        CNWIDCS_ERROR_CODE AddOid(nint packetInstance, List<string> oidStrings);
        int GetOidCount(nint packetInstance);
        CNWIDCS_ERROR_CODE GetOid(nint packetInstance, uint index, out ICnwidcsSnmpOidValue outOid);

        CNWIDCS_ERROR_CODE OctetsToInt(nint packetInstance, ICnwidcsSnmpOctets octets, out int outIntValue);
        CNWIDCS_ERROR_CODE OctetsToUnsignedInt(nint packetInstance, ICnwidcsSnmpOctets octets, out uint outUnsignedIntValue);
        CNWIDCS_ERROR_CODE IntToOctets(nint packetInstance, int intValue, out nint outOctets);
        CNWIDCS_ERROR_CODE UnsignedIntToOctets(nint packetInstance, uint uintValue, out nint outOctets);

        nint CreateCommInstance(string printerIP, string hostIP, uint hostNixIndex);
        void DestroyCommInstance(nint commInstance);
        CNWIDCS_ERROR_CODE SetCommTimeOut(nint commInstance, uint sockTimeout);
        CNWIDCS_ERROR_CODE SetMulticastTtl(nint commInstance, uint ttl);
        /// <summary>
        /// Besides the comm handle, Comm takes two packet handles: one to send and one that
        /// receives the reply.
        /// </summary>
        CNWIDCS_ERROR_CODE Comm(nint commInstance, nint sendPacketInstance, nint recvPacketInstance);
        /// <summary>
        /// The passwords are passed as octet values, not strings, while the user name is a plain
        /// string.
        /// </summary>
        CNWIDCS_ERROR_CODE SetUsm(
            nint commInstance,
            string userName,
            int authAlg,
            ICnwidcsSnmpOctets authPass,
            int privAlg,
            ICnwidcsSnmpOctets privPass);

        CNWIDCS_ERROR_CODE SetUsmWithInitSetupAndSHA2(nint commInstance);
        CNWIDCS_ERROR_CODE DiscoveryV3(nint commInstance);
    }
}
