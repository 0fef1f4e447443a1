namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of evroro.dll (CNWNSCH_ERROR_CODE in the full-trust library SelnevelIJSmartConnectFullTrustLibrary).
    /// </summary>
    public enum EvroroError
    {
        EvroroErrorSuccess = 0,
        EvroroErrorParam = -1,
        EvroroErrorMemory = -2,
        EvroroErrorOther = -3,
        EvroroErrorSocket = -4,
        EvroroErrorPacket = -5,
        EvroroErrorRecvTimeout = -6,
        EvroroErrorNic = -7,
        EvroroErrorCommunityNameIniFile = -101,
        EvroroErrorCommunityNameFile = -102,
    }

    /// <summary>
    /// Settings of an evroro.dll instance (CNWNSCH_SETTING_FLAGS in the full-trust library SelnevelIJSmartConnectFullTrustLibrary).
    /// </summary>
    public enum EvroroSettingFlag
    {
        EvroroSettingFlagGetPrinterInfoTimeoutMillis = 1,
        EvroroSettingFlagIsIncludeNotGetUnicast = 3,
        EvroroSettingFlagDiscoverPrinterTimeoutMillis = 4,
        EvroroSettingFlagCommTimeoutRetryCount = 5,
        EvroroSettingFlagCommTimeoutRetryWaitMillis = 6,
        EvroroSettingFlagDiscoverPacketCount = 7,
        EvroroSettingFlagDiscoverPacketWaitMillis = 8,
    }
}
