namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of cnwiimm.dll. CNWIIMM_ERROR_INNER_MOST is no code of the DLL: the setup
    /// helper reports it when the elevated helper gave no result.
    /// </summary>
    public enum CnwiimmErrorCode
    {
        Ok = 0,
        OkWithPnPWarning = 1,
        UnKnown = -1,
        CNWIIMM_ERROR_INNER_MOST = -100,
    }

    /// <summary>
    /// Port type of the network port cnwiimm.dll creates.
    /// </summary>
    public enum CnwiimmPortType
    {
        NoSpecified = 0,
    }

    /// <summary>
    /// Install mode given to cnwiimm.dll; the MM_CURRENT_CONNECT_MODE_* values are also the
    /// current connect modes evroro.dll reports for a printer.
    /// </summary>
    public enum CnwiimmModeType
    {
        InstallType = 0,
        MM_CURRENT_CONNECT_MODE_WIRED_INFRA = 3,
        MM_CURRENT_CONNECT_MODE_WIRELESS_INFRA = 5,
        MM_CURRENT_CONNECT_MODE_WIFI_AP = 6,
        MM_CURRENT_CONNECT_MODE_SOFT_AP = 7,
        MM_CURRENT_CONNECT_MODE_WIRED_AP = 8,
    }

    /// <summary>
    /// Plug and play support of the model cnwiimm.dll installs.
    /// </summary>
    public enum CnwiimmPlugAndPlayType
    {
        NonPlugAndPlay = 0,
    }
}
