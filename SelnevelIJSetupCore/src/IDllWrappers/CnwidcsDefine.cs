namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of cnwidcs.dll (the values the full-trust library SelnevelIJSmartConnectFullTrustLibrary declares for the same DLL).
    /// </summary>
    public enum CNWIDCS_ERROR_CODE
    {
        CNWIDCS_ERROR_CODE_SUCCESS = 0,
        CNWIDCS_ERROR_CODE_PARAM = -1,
        CNWIDCS_ERROR_CODE_OTHER = -2,
        CNWIDCS_ERROR_CODE_SNMP_VERSION = -3,
        CNWIDCS_ERROR_CODE_SOCKET = -4,
        CNWIDCS_ERROR_CODE_RECV_TIMEOUT = -5,
        CNWIDCS_ERROR_CODE_PACKET = -6,
    }

    /// <summary>
    /// SNMPv3 authentication algorithms of cnwidcs.dll.
    /// </summary>
    public enum CNWIDCS_AUTH_ALG
    {
        CNWIDCS_AUTH_ALG_SHA1 = 2,
        CNWIDCS_AUTH_ALG_SHA2 = 3,
    }

    /// <summary>
    /// SNMP value syntaxes (BER tags) of cnwidcs.dll.
    /// </summary>
    public enum SNMP_SYNTAX_TYPES
    {
        SNMP_SYNTAX_NULL = 5,
    }
}
