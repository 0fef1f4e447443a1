namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// Whether and how the wizard leads to cableless setup (CLS).
    /// </summary>
    public enum AppCLSInductionResult
    {
        None,
        Success,
        Failure,
        Cancel,
        ExecuteQuickSetup,
        UnsupportNic,
    }

    /// <summary>
    /// The connection chosen for a printer that supports every interface.
    /// </summary>
    public enum ConnectAllIF
    {
        None,
        BasicWifi,
        Wired,
        Usb,
    }

    /// <summary>
    /// The state of this PC's wireless LAN interfaces.
    /// </summary>
    public enum WifiNicState
    {
        None,
        Connected,
        NotConnected,
        DisabledInWindows,
        FixedModeSetupIntroduction3_2,
    }

    /// <summary>
    /// The state of this PC's wired LAN interfaces.
    /// </summary>
    public enum WiredNicState
    {
        None,
        Connected,
        NotConnected,
    }

    /// <summary>
    /// Whether the details of the information sent have to be confirmed.
    /// </summary>
    public enum SendingInfoDetailsType
    {
        NoConfirm,
        Confirm,
    }

    /// <summary>
    /// The step of the driver install under way.
    /// </summary>
    public enum DriverInstallProcessStep
    {
        None,
        USB,
        NET,
        AddDriverPackages,
        SetPnPFlags,
        StartDeviceListChangeDetector,
        StartAssociated,
        UpdateDevice,
    }

    /// <summary>
    /// Multi-function or single-function printer, by the driver application installed.
    /// </summary>
    public enum PrinterCategory
    {
        Other,
        MFP,
        SFP,
    }

    /// <summary>
    /// How the end screen is shown.
    /// </summary>
    public enum EndScreenType
    {
        EndScreenChangeStyle,
        EndScreenNoChangeStyle,
    }

    /// <summary>
    /// The form of the address the user searched a printer by.
    /// </summary>
    public enum IPSearchType
    {
        IPv4,
        IPv6,
        Hostname,
    }

    /// <summary>
    /// The authentication the user chose for an access point.
    /// </summary>
    public enum ApPassAuth
    {
        AUTH_NONE,
        WPA_PSK_WPA2_PSK,
        WPA2_PSK_WPA3,
        WPA3,
    }

    /// <summary>
    /// The outcome of the access point password step.
    /// </summary>
    public enum InputPaswordCheckResult
    {
        None,
        NoInput,
        Close,
        SSIDNotCheck,
        NotDetectSSID,
        PasswordNotInput,
        PasswordError,
        PasswordFormatError,
        SuccessConnect,
        NotNeedInputPassword,
        WPA3Unsupported,
    }

    /// <summary>
    /// The privacy-policy pages the wizard opens.
    /// </summary>
    public enum WebManualPrivacyPolicyType
    {
        PrivacyPolicy,
        ServiceDetail,
        AnalysisDetail,
    }

    /// <summary>
    /// Where a redirect URL goes.
    /// </summary>
    public enum WebManualRedirectType
    {
        PORTAL_WM,
        OnlyStorage,
    }
}
