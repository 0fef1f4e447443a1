/*
 * Gives names to the numbers passed to and from native SNMP packet code: result codes, security
 * algorithms, BER type tags, PDU tags and error statuses. TagSnmpOidValue models one variable
 * binding by holding an OID string, a syntax tag and a TagSmnpOctets that points at the value's
 * bytes. Several enums repeat the numbers of another, so a value can move between them through an
 * int cast.
 */
using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public enum CNWIDCS_ERROR_CODE
    {
        /// <summary>
        /// Zero is success and every failure is negative, so a sign test separates them.
        /// </summary>
        CNWIDCS_ERROR_CODE_SUCCESS = 0,
        CNWIDCS_ERROR_CODE_PARAM = -1,
        CNWIDCS_ERROR_CODE_OTHER = -2,
        CNWIDCS_ERROR_CODE_SNMP_VERSION = -3,
        CNWIDCS_ERROR_CODE_SOCKET = -4,
        CNWIDCS_ERROR_CODE_RECV_TIMEOUT = -5,
        CNWIDCS_ERROR_CODE_PACKET = -6,
    }

    /// <summary>
    /// Numbering starts at 1, so an unset field of this type holds 0, which names no algorithm.
    /// </summary>
    public enum CNWIDCS_PRIV_ALG
    {
        CNWIDCS_PRIV_ALG_NONE = 1,
        CNWIDCS_PRIV_ALG_AES = 2,
    }

    /// <summary>
    /// No member is 0, so default(CNWIDCS_AUTH_ALG) is not a named algorithm.
    /// </summary>
    public enum CNWIDCS_AUTH_ALG
    {
        CNWIDCS_AUTH_ALG_SHA1 = 2,
        CNWIDCS_AUTH_ALG_SHA2 = 3,
    }

    public enum CNWIDCS_SNMP_SYNTAX
    {
        /// <summary>
        /// INT and INT32 share 2, and with duplicate values Enum.ToString may return either name,
        /// so compare numbers, not names.
        /// </summary>
        CNWIDCS_SNMP_SYNTAX_INT = 2,
        CNWIDCS_SNMP_SYNTAX_BITS = 3,
        CNWIDCS_SNMP_SYNTAX_OCTETS = 4,
        CNWIDCS_SNMP_SYNTAX_NULL = 5,
        CNWIDCS_SNMP_SYNTAX_OID = 6,
        CNWIDCS_SNMP_SYNTAX_INT32 = 2,
        /// <summary>
        /// 0x40 to 0x47 are the SNMP application tags, 0x30 is the BER SEQUENCE tag, and 0x80 and
        /// 0x81 are the exception tags sent in place of a value.
        /// </summary>
        CNWIDCS_SNMP_SYNTAX_IPADDR = 0x40,
        CNWIDCS_SNMP_SYNTAX_CNTR32 = 0x41,
        CNWIDCS_SNMP_SYNTAX_GAUGE32 = 0x42,
        CNWIDCS_SNMP_SYNTAX_TIMETICKS = 0x43,
        CNWIDCS_SNMP_SYNTAX_OPAQUE = 0x44,
        CNWIDCS_SNMP_SYNTAX_NSAPADDR = 0x45,
        CNWIDCS_SNMP_SYNTAX_CNTR64 = 0x46,
        CNWIDCS_SNMP_SYNTAX_UINT32 = 0x47,
        CNWIDCS_SNMP_HEADER_STNTAX = 0x30,
        CNWIDCS_SNMP_SYNTAX_NOSUCHOBJECT = 0x80,
        CNWIDCS_SNMP_SYNTAX_NOSUCHINSTANCE = 0x81,
    }

    public enum CNWIDCS_SNMP_COMMAND
    {
        /// <summary>
        /// These are the BER tags of the SNMP PDU types; NO_SETTING at 0 is not a tag and is also
        /// the default of the type.
        /// </summary>
        CNWIDCS_SNMP_COMMAND_GET_REQUEST = 0xA0,
        CNWIDCS_SNMP_COMMAND_GET_NEXT_REQUEST = 0xA1,
        CNWIDCS_SNMP_COMMAND_RESPONSE = 0xA2,
        CNWIDCS_SNMP_COMMAND_SET_REQUEST = 0xA3,
        CNWIDCS_SNMP_COMMAND_REPORT = 0xA8,
        CNWIDCS_SNMP_COMMAND_NO_SETTING = 0x00,
    }

    public enum CNWIDCS_SNMP_STATUS
    {
        /// <summary>
        /// A raw status that matches no member still casts to this type and then prints as its
        /// number.
        /// </summary>
        CNWIDCS_SNMP_STATUS_NO_ERROR = 0,
        CNWIDCS_SNMP_STATUS_TOO_BIG = 1,
        CNWIDCS_SNMP_STATUS_NO_SUCH_NAME = 2,
        CNWIDCS_SNMP_STATUS_BAD_VALUE = 3,
        CNWIDCS_SNMP_STATUS_READ_ONLY = 4,
        CNWIDCS_SNMP_STATUS_GEN_ERROR = 5,
        CNWIDCS_SNMP_STATUS_NO_ACCESS = 6,
        CNWIDCS_SNMP_STATUS_WRONG_TYPE = 7,
        CNWIDCS_SNMP_STATUS_WRONG_LENGTH = 8,
        CNWIDCS_SNMP_STATUS_WRONG_ENCODING = 9,
        CNWIDCS_SNMP_STATUS_WRONG_VALUE = 16,
        CNWIDCS_SNMP_STATUS_NO_CREATION = 17,
        CNWIDCS_SNMP_STATUS_INCONSISTENT_VALUE = 18,
        CNWIDCS_SNMP_STATUS_RESOURCE_UNAVAILABLE = 19,
        CNWIDCS_SNMP_STATUS_COMMIT_FAILD = 20,
        CNWIDCS_SNMP_STATUS_UNDO_FAILD = 21,
        CNWIDCS_SNMP_STATUS_AUTHORIZATION_ERROR = 22,
        CNWIDCS_SNMP_STATUS_NOT_WRITEABLE = 23,
        CNWIDCS_SNMP_STATUS_INCONSISTENT_NAME = 24,
    }

    /// <summary>
    /// Syntax of a value in a packet (the tags of CNWIDCS_SNMP_SYNTAX).
    /// </summary>
    public enum CNWIDCS_SNMP_VALUE_SYNTAX
    {
        /// <summary>
        /// Each number equals the CNWIDCS_SNMP_SYNTAX member for the same type, for example 0x47 is
        /// SYNTAX_UINT32, so an int cast moves between the two.
        /// </summary>
        CNWIDCS_SNMP_VALUE_SYNTAX_INTEGER = 0x02,
        CNWIDCS_SNMP_VALUE_SYNTAX_OCTETSTRING = 0x04,
        CNWIDCS_SNMP_VALUE_SYNTAX_NULL = 0x05,
        CNWIDCS_SNMP_VALUE_SYNTAX_UINTEGER = 0x47,
        CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHOBJECT = 0x80,
        CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHINSTANCE = 0x81,
    }

    /// <summary>
    /// SNMP version of a packet, as CNWIDCS_CreatePacket takes it (1 for SNMPv1, as the v1 queries pass).
    /// </summary>
    public enum CNWIDCS_SNMP_VERSION
    {
        /// <summary>
        /// Version 3 is the only named member, but any other int still casts to this type.
        /// </summary>
        CNWIDCS_SNMP_VERSION_3 = 3,
    }

    public enum CNWIDCS_SNMP_V3_COMMAND
    {
        /// <summary>
        /// Same tag as CNWIDCS_SNMP_COMMAND_GET_REQUEST.
        /// </summary>
        CNWIDCS_SNMP_V3_COMMAND_GET_REQUEST = 0xA0,
    }

    /// <summary>
    /// An octet string of a packet: its length and a pointer to its bytes in native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class TagSmnpOctets
    {
        /// <summary>
        /// Sequential layout keeps _len before _ptr, and in a 64-bit process the default packing
        /// puts 4 padding bytes between them so _ptr is 8-aligned.
        /// </summary>
        public uint _len;

        public IntPtr _ptr;
    }

    /// <summary>
    /// One OID of a packet with the syntax and value of its answer. The value is laid out inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TagSnmpOidValue
    {
        /// <summary>
        /// LPStr marshals the string as a pointer to null-terminated ANSI characters.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string _oidStr;

        /// <summary>
        /// Stored as int, the underlying type of the syntax enums, so a member such as
        /// CNWIDCS_SNMP_SYNTAX_OCTETS casts in as 4.
        /// </summary>
        public int _syntax;

        public TagSmnpOctets _value;
    }
}
