using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// Download screens' use case: the online catalogues and the applications they list.
    /// </summary>
    public interface IMSetupOnlineProcessUseCase
    {
        /// <summary>
        /// This interface has no change event of its own. The shown implementation raises one
        /// through SetProperty whenever the core reports progress.
        /// </summary>
        int TotalProcessCount { get; }

        /// <summary>
        /// Progress counts run against TotalProcessCount, e.g. 2 of 5 steps done.
        /// </summary>
        int CurrentProcessCount { get; }

        ulong TotalDownloadSize { get; }

        /// <summary>
        /// Both sizes are unsigned. Progress is AlreadyDownloadedSize / TotalDownloadSize, e.g. 25
        /// of 100 gives 25 percent. A total of 0 must be guarded before dividing.
        /// </summary>
        ulong AlreadyDownloadedSize { get; }

        bool IsProcessing { get; }

        Dictionary<string, uint> LatestDlFailDictionary { get; }

        Dictionary<string, uint> AppDlFailDictionary { get; }

        /// <summary>
        /// Returns whether the run counts as canceled after the request.
        /// </summary>
        bool CancelProcess();

        ViewProcessResult ExecuteCommonLatestDLProcess();

        /// <summary>
        /// In the shown implementation this downloads only what the model adds to the common
        /// catalogue, so it builds on ExecuteCommonLatestDLProcess.
        /// </summary>
        ViewProcessResult ExecuteModelLatestDLProcess();

        /// <summary>
        /// The shown implementation uses the stored printer's device ID, or the empty string when
        /// none is stored.
        /// </summary>
        ViewProcessResult ExecuteOnlyModelLatestDLAndParse();
    }

    /// <summary>
    /// Driver screens' use case: the printer driver's install, default printer, test print.
    /// </summary>
    public interface IMSetupDriverSetupUseCase
    {
        string PrinterInterface { get; }

        DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        PrinterCategory PrinterCategory { get; }

        CnwiimmModeType InstallModeType { get; set; }

        Action CreateRegistryAfterInstallDriver { get; set; }

        void ContinuousDriverInstall();

        ViewProcessResult InstallDriver();

        ViewProcessResult CheckPrinterConnection();

        ViewProcessResult AfterInstallDriver();

        bool IsAvailableDefaultPrinterSetting();

        bool IsAvailableTestPrint();

        bool IsCheckedDefaultPrinterSetting();

        bool IsNeedSearchForExistenceCheck();

        void SendTestPrint();

        void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault);

        void TerminateInstaller();
    }

    /// <summary>
    /// Preparation screens' use case: consent to sending information, the firewall, the companion application.
    /// </summary>
    public interface IMSetupMyPreparationUseCase
    {
        /// <summary>
        /// The shown implementation returns Failure when the package was never downloaded.
        /// </summary>
        ViewProcessResult InstallESP();

        void RegisterFirewallUnblock();

        void ResetFirewallUnblock();

        void SaveEULAVersion(string path);

        SendingInfoDetailsType GetShowSendingInformationDetailsType();

        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);

        void SaveAskAgeResultForSendingInformation(bool isAgree);

        /// <summary>
        /// Nothing is opened when no send-details entry exists or the chosen address is empty.
        /// </summary>
        void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType);
    }

    /// <summary>
    /// End screens' use case: shortcuts, registration of the installed printer, the applications run at the end.
    /// </summary>
    public interface IMSetupAddonPreparationUseCase
    {
        EndScreenType EndScreen { get; }

        void CreateAllShortcut();

        void CreateConnectInfo();

        void CreateDesktopShortcut();

        void CreateInstalledDeviceInfo();

        void CreateInstalledDeviceSerialInfo();

        void CreateStartmenuOfAppDownload();

        void CreateStartmenuOfLearnPrinterManual();

        void CreateStartmenuOfManual();

        ViewProcessResult ExecuteAWI();

        ViewProcessResult ExecuteEIR_SilentMode();

        void ExecuteEndWebsite();

        ViewProcessResult InstallEIR();

        bool IsLargeFunctionPrinter();

        bool IsNeedEIRExecute();

        bool IsNeedEIRInstall();

        bool IsNeedReboot();

        /// <summary>
        /// The end screen type is passed as a string, while EndScreen reads it back as
        /// EndScreenType.
        /// </summary>
        void SetEndTypeToTargetPrinter(string endScreenType);
    }

    /// <summary>
    /// Initial-setup screens' use case: the printer's guided setup (SmartGS), its state checks and its settings;
    /// tells of a new SmartGS scene (ScenesDataInfo).
    /// </summary>
    public interface IMSetupInitialSetupUseCase : INotifyPropertyChanged
    {
        ViewProcessResult StartSmartGS();

        IScenesData ScenesDataInfo { get; }

        IParamSmartGsStatus SmartGsStatusInfo { get; }

        bool IsConnectionError { get; }

        List<IInkColorData> InkColorDataInfo { get; }

        List<IInkStatusData> InkStatusDataInfo { get; }

        bool IsSmartGSExecuted { get; }

        /// <summary>
        /// The result is nullable, so callers handle null as well as true and false.
        /// </summary>
        bool? IsPrinterInitialSetup();

        bool IsSupportSmartGS();

        bool IsDoSmartGS();

        ViewProcessResult ExecuteSmartGSDLProcess();

        void StopSmartGS();

        void ButtonClick(string sendData);

        void SendProperty(string sendPropertyString);

        bool IsNotifyDeviceError(bool isSkipNotifyError);

        string GetCurrentSupportCode();

        /// <summary>
        /// The result is nullable, so callers handle null as well as true and false.
        /// </summary>
        bool? IsNeedSettingAutoRomUpdate();

        void SetAutoRomUpdate(bool isEnable);
    }
}
