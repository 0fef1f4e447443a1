namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// The web manual pages the screens open.
    /// </summary>
    public enum WebManualType
    {
        /// <summary>
        /// These members have no explicit values, so their numbers follow their order; add new
        /// members at the end to keep the existing ones.
        /// </summary>
        WEPWarning,
        WiredWarning,
        TransferCableLessFail,
        TransferWLANFail,
        TransferWiredFail,
        RUI_pass,
        AutoIP,
        AutoIP_error,
        TransferNetWork,
        SMB,
        AppStaffManual,
        AppMenuManual,
        StartApp,
        OptOut,
        Unsupported,
        WGS_SmartGSFail,
        FailPowerOn,
        SSIDForNetworkConfig,
        SSIDPasswordForNetworkConfig,
        WGS_ErrorPower,
        TransferSetupErr,
        CLS_WGS_Start,
        ExceptionSearchResults,
        MPInfo,
        NewWiFi,
        UnsupportedPrinterInfo,
        WEB_SerialNumberIJOnly,
    }
}
