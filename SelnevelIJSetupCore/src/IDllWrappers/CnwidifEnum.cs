namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Wireless security of an access point, as cnwidif.dll reports it.
    /// </summary>
    public enum CnwidifSecurityCode
    {
        CNWIDIF_WLAN_SECURITY_CODE_NONE = 1,
        CNWIDIF_WLAN_SECURITY_CODE_WEP = 2,
        CNWIDIF_WLAN_SECURITY_CODE_WPA_WPA2 = 3,
        CNWIDIF_WLAN_SECURITY_CODE_UNKNOWN = 4,
        CNWIDIF_WLAN_SECURITY_CODE_WPA3 = 5,
    }

    /// <summary>
    /// Operation whose timeout CNWIDIF_SetTimeout sets.
    /// </summary>
    public enum CnwidifTimeoutCode
    {
        CNWIDIF_TIMEOUT_CODE_SCANAP = 1,
        CNWIDIF_TIMEOUT_CODE_CONNECT = 2,
        CNWIDIF_TIMEOUT_CODE_DHCP = 3,
        CNWIDIF_TIMEOUT_CODE_PING = 4,
    }

    /// <summary>
    /// Result codes of cnwidif.dll.
    /// </summary>
    public enum CnwidifError
    {
        CnwidifError_CODE_SUCCESS = 0,
        CnwidifError_CODE_PARAM = -1,
        CnwidifError_CODE_OTHER = -2,
        CnwidifError_CODE_TIMEOUT = -3,
        CnwidifError_CODE_NOAUTHORITY = -4,
    }
}
