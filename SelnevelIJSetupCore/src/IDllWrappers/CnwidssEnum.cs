namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of cnwidss.dll. CNWIDSS_ERROR_EXTERNAL is no code of the DLL: the setup helper
    /// reports it when the elevated helper gave no result.
    /// </summary>
    public enum CnwidssError
    {
        Cnwidss_E_OK = 0,
        Cnwidss_E_FAIL = -1,
        Cnwidss_E_AP_UNSUPPORTEDAUTH = -2,
        DhcpSettingFailed_CnwIdSS = -3,
        DisableFunction_CnwIdSS = -4,
        NotSupported_CnwIdSS = -5,
        CNWIDSS_ERROR_EXTERNAL = -100,
    }

    /// <summary>
    /// Setting of cnwidss.dll changed by OptSetting; the value is passed through to the DLL.
    /// </summary>
    public enum CnwidssSettingFlag
    {
    }

    /// <summary>
    /// How ExecuteCablelessSetup connects the printer; the value is passed through to the DLL.
    /// </summary>
    public enum CnwidssCablelessSetupConnectType
    {
    }

    /// <summary>
    /// Printer settings for the network selection "with reserved SSID" in infrastructure mode.
    /// </summary>
    public interface ICnwidssSetupInfraModeWithReservedInfo : ICnwidssSetupInfraCommonInfo
    {
    }
}
