using System.Net.NetworkInformation;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    // Error code
    public enum CNWIDUS_STATUS_CODE
    {
        /// <summary>
        /// Only C0 has a fixed value. Later members count up by one, so inserting a member
        /// renumbers every member after it.
        /// </summary>
        C0 = 0,
        C1,
        C2,
        C3,
        C4,
        C5,
        C6,
        C7,
        C8,
        C9,
        C10,
        C11
    };

    // Result code
    public enum CNWIDUS_ERROR_CODE
    {
        /// <summary>
        /// Every code except SUCCESS is negative, NOCONTENT included, so a sign test alone cannot
        /// tell NOCONTENT apart from the failures.
        /// </summary>
        CNWIDUS_ERROR_CODE_SUCCESS = 0,
        CNWIDUS_ERROR_CODE_PARAM = -1,
        CNWIDUS_ERROR_CODE_OTHER = -2,
        CNWIDUS_ERROR_CODE_SNMP_VERSION = -3,
        CNWIDUS_ERROR_CODE_LOAD_LIBRALY = -4,
        CNWIDUS_ERROR_CODE_NOT_SUPPORT = -5,
        CNWIDUS_ERROR_CODE_USB = -6,
        CNWIDUS_ERROR_CODE_SEND_TIMEOUT = -7,
        CNWIDUS_ERROR_CODE_RECV_TIMEOUT = -8,
        CNWIDUS_ERROR_CODE_PACKET = -9,
        CNWIDUS_ERROR_CODE_PERMISSION = -10,
        CNWIDUS_ERROR_CODE_FAILED_TO_CONNECT = -11,
        CNWIDUS_ERROR_CODE_TOO_MATCH_SESSIONS = -12,
        CNWIDUS_ERROR_CODE_CONNECTION_ABORTED = -13,
        CNWIDUS_ERROR_CODE_NOCONTENT = -14  // The HTTP code returned when the response was successful but contained no content
    };

    /// <summary>
    /// SNMP command
    /// </summary>
    public enum CNWIDUS_SNMP_COMMAND
    {
        /// <summary>
        /// These are the ASN.1 context-class constructed tags that SNMP uses for PDU types.
        /// NO_SETTING is not a PDU tag.
        /// </summary>
        CNWIDUS_SNMP_COMMAND_GET_REQUEST = 0xA0,
        CNWIDUS_SNMP_COMMAND_GET_NEXT_REQUEST = 0xA1,
        CNWIDUS_SNMP_COMMAND_RESPONSE = 0xA2,
        CNWIDUS_SNMP_COMMAND_SET_REQUEST = 0xA3,
        CNWIDUS_SNMP_COMMAND_REPORT = 0xA8,
        CNWIDUS_SNMP_COMMAND_NO_SETTING = 0x00,
    };


    /// <summary>
    /// SNMP Syntax
    /// </summary>
    public enum CNWIDUS_SNMP_SYNTAX
    {
        CNWIDUS_SNMP_SYNTAX_INT = 2,                     // Integer 
        CNWIDUS_SNMP_SYNTAX_BITS = 3,                    // Byte String
        CNWIDUS_SNMP_SYNTAX_OCTETS = 4,                  // Octet String
        CNWIDUS_SNMP_SYNTAX_NULL = 5,                    // Null
        CNWIDUS_SNMP_SYNTAX_OID = 6,                     // Object Identifier
        /// <summary>
        /// Shares the value 2 with SYNTAX_INT, so a switch cannot list both and ToString may print
        /// either name.
        /// </summary>
        CNWIDUS_SNMP_SYNTAX_INT32 = 2,                   // 32-bit signed integer
        CNWIDUS_SNMP_SYNTAX_IPADDR = 0x40,               // IpAddress
        CNWIDUS_SNMP_SYNTAX_CNTR32 = 0x41,               // Counter
        CNWIDUS_SNMP_SYNTAX_GAUGE32 = 0x42,              // Gauge
        CNWIDUS_SNMP_SYNTAX_TIMETICKS = 0x43,            // Time Ticks
        CNWIDUS_SNMP_SYNTAX_OPAQUE = 0x44,               // Opaque
        CNWIDUS_SNMP_SYNTAX_NSAPADDR = 0x45,             // NSAP address
        CNWIDUS_SNMP_SYNTAX_CNTR64 = 0x46,               // Counter64
        CNWIDUS_SNMP_SYNTAX_UINT32 = 0x47,               // UInteger32
        /// <summary>
        /// 0x30 is the ASN.1 SEQUENCE tag that wraps a message or a varbind.
        /// </summary>
        CNWIDUS_SNMP_HEADER_STNTAX = 0x30,               // Sequence
        CNWIDUS_SNMP_SYNTAX_NOSUCHOBJECT = 0x80,         // No Such Object
        CNWIDUS_SNMP_SYNTAX_NOSUCHINSTANCE = 0x81,       // No Such Instance
    };
}
