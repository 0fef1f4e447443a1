namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result of SetCnwWwapiStatus.CNWWAPI_MESSAGE_SEARCH_FINISH message
    /// </summary>
    public enum CnwwapiError : int
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        CNWWAPI_ERROR_CODE_SUCCESS,
        /// <summary>
        /// Failed
        /// </summary>
        CNWWAPI_ERROR_CODE_OTHER = -1,
        /// <summary>
        /// Parameter error
        /// </summary>
        CNWWAPI_ERROR_CODE_PARAM = -2,
        /// <summary>
        /// Authority error
        /// </summary>
        CNWWAPI_ERROR_CODE_PRIVILEGES = -3,
        /// <summary>
        /// Timed out
        /// </summary>
        CNWWAPI_ERROR_CODE_TIMEOUT = -4,
        /// <summary>
        /// The elevated setup helper gave no result (set by the setup helper, not by the DLL)
        /// </summary>
        CNWWAPI_ERROR_EXTERNAL = -100
    }

    /// <summary>
    /// Connection mode
    /// </summary>
    public enum CnwwapiConnectMode : int
    {
        /// <summary>
        /// Unknown state (CNWWAPI_ERR_PARAM error occurs if specify designating connection mode with CnwWwapiSearchByCableF function)
        /// </summary>
        CNWWAPI_CONNECT_MODE_UNKNOWN,
        /// <summary>
        /// Printer information is searched by designating wired LAN
        /// </summary>
        CNWWAPI_CONNECT_MODE_WIRED,
        /// <summary>
        /// Printer information is searched by designating wireless LAN
        /// </summary>
        CNWWAPI_CONNECT_MODE_WIRELESS
    }

    /// <summary>
    /// Firewall profile selector passed to the native firewall calls. ALL is zero, so a
    /// default-initialised value selects every profile rather than none; choose the profile
    /// explicitly when only one should change.
    /// </summary>
    public enum CnwwapiFirewallProfile : int
    {
        /// <summary>
        /// All profiles
        /// </summary>
        CNWWAPI_FW_PROFILE_FLAG_ALL,
        /// <summary>
        /// Domain profile
        /// </summary>
        CNWWAPI_FW_PROFILE_FLAG_DOMAIN,
        /// <summary>
        /// Private profile
        /// </summary>
        CNWWAPI_FW_PROFILE_FLAG_PRIVATE,
        /// <summary>
        /// Public profile
        /// </summary>
        CNWWAPI_FW_PROFILE_FLAG_PUBLIC
    }

    /// <summary>
    /// Registry handle
    /// </summary>
    public enum CnwwapiHkeyFlag : int
    {
        /// <summary>
        /// HKEY_CLASSES_ROOT
        /// </summary>
        CNWWAPI_HKEY_FLAG_HKCR,
        /// <summary>
        /// HKEY_CURRENT_CONFIG
        /// </summary>
        CNWWAPI_HKEY_FLAG_HKCC,
        /// <summary>
        /// HKEY_CURRENT_USER
        /// </summary>
        CNWWAPI_HKEY_FLAG_HKCU,
        /// <summary>
        /// HKEY_LOCAL_MACHINE
        /// </summary>
        CNWWAPI_HKEY_FLAG_HKLM,
        /// <summary>
        /// HKEY_PERFORMANCE_DATA
        /// </summary>
        CNWWAPI_HKEY_FLAG_HKPD,
        /// <summary>
        /// HKEY_USERS
        /// </summary>
        CNWWAPI_HKEY_FLAG_HKU
    }

    /// <summary>
    /// Numeric values match the Windows registry value types (REG_SZ = 1, REG_BINARY = 3, REG_DWORD
    /// = 4, REG_MULTI_SZ = 7, REG_QWORD = 11). They are passed straight to native code, so they
    /// must not be renumbered. Only these five types are offered, and zero is not a defined member.
    /// </summary>
    public enum CnwwapiRegType : int
    {
        /// <summary>
        /// A null-terminated string
        /// </summary>
        CNWWAPI_REGTYPE_FLAG_REG_SZ = 1,

        /// <summary>
        /// Binary data in any form.
        /// </summary>
        CNWWAPI_REGTYPE_FLAG_REG_BINARY = 3,

        /// <summary>
        /// 32-bit unsigned integer
        /// </summary>
        CNWWAPI_REGTYPE_FLAG_REG_DWORD = 4,

        /// <summary>
        /// Sequence of null-terminated strings, terminated by an empty string (\0)
        /// </summary>
        CNWWAPI_REGTYPE_FLAG_REG_MULTI_SZ = 7,

        /// <summary>
        /// 64-bit unsigned integer
        /// </summary>
        CNWWAPI_REGTYPE_FLAG_REG_QWORD = 11
    }
}
