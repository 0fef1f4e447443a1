namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// The setup's popups.
    /// </summary>
    public enum PopupType
    {
        /// <summary>
        /// These members have no explicit values, so inserting or reordering one renumbers every
        /// member after it.
        /// </summary>
        ProcessingPopup,
        ProcessingForPassCheckPopup,
        ConnectionFailPopup,
        ConfirmNWSetupPopup,
        CLSConfirmConnectPopup,
        CLSConfirmPrinterNamePopup,
        CLSReconfirmConnectPopup,
        CheckChangePCSsidPopup,
        GetDeviceStatusErrorPopup,
        InputIPAddressPopup,
        InputPasswordPopup,
        NicDisablePopup,
        SelectSsid5GHzPopup,
        SelectSsidApSearchPopup,
        SelectSsidNotConnectedPopup,
        SmartGSCautionPopup,
        USBConfirmConnectMethodPopup,
        WiFiInfraInductionPopup,
        WiredConfirmConnectMethodPopup,
        WirelessConfirmConnectMethodPopup,
    }

    /// <summary>
    /// The setup's message boxes.
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// These members have no explicit values; add new ones at the end to keep the existing
        /// numbers.
        /// </summary>
        BackCLSByConnectionCheck,
        BackCLSByInputDevicePassword,
        ConfirmConnectUsbPrinter,
        DetectSMode,
        LeaveCLSSendSettings,
        LeaveConnectionMenu,
    }
}
