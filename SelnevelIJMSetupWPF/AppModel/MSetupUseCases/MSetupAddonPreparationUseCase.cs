using System;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The end screens' use case over the core's add-on preparation: shortcuts to the web manual, the
    /// registration of the installed printer, and the companion applications installed and run at the end.
    /// </summary>
    public class MSetupAddonPreparationUseCase : MSetupUseCaseBase, IMSetupAddonPreparationUseCase
    {
        private readonly IAddonPreparationUseCase addonPreparationUseCase;

        public MSetupAddonPreparationUseCase(object useCase)
            : base(useCase)
        {
            this.addonPreparationUseCase = useCase as IAddonPreparationUseCase;
        }

        /// <summary>
        /// The end screen keeps its style unless the printer was given a web page to end on.
        /// </summary>
        public EndScreenType EndScreen => string.IsNullOrEmpty(StoredPrinter?.GotoWebType) ? EndScreenType.EndScreenNoChangeStyle : EndScreenType.EndScreenChangeStyle;

        /// <summary>
        /// The URL of the end web site, last made (see <see cref="CreateEndWebSiteURL"/>).
        /// </summary>
        public string EndWebSiteURL { get; private set; } = string.Empty;

        public void CreateAllShortcut()
        {
            this.CreateDesktopShortcut();
            this.CreateStartmenuOfAppDownload();
            this.CreateStartmenuOfManual();
            this.CreateStartmenuOfLearnPrinterManual();
        }

        public void CreateConnectInfo()
        {
            var printer = StoredPrinter;
            if (printer != null)
            {
                this.addonPreparationUseCase.CreateConnectInfo(printer);
            }
        }

        public void CreateDesktopShortcut() =>
            this.addonPreparationUseCase.CreateDesktopShortcut(CreateWebManualUrl(WebManualType.SMB, StoredPrinter?.DeviceID), AppModelResources.DesktopShortString);

        /// <summary>
        /// Registers the installed model with the date of the setup.
        /// </summary>
        public void CreateInstalledDeviceInfo()
        {
            var printer = StoredPrinter;
            if (printer != null && this.PrinterCategoryName != null)
            {
                this.addonPreparationUseCase.SetRegistryInstalledDevice(this.PrinterCategoryName, printer.DeviceID, "DATE", RegistryEntryType.REGENTRY_STRING, Now);
            }
        }

        /// <summary>
        /// Registers the installed printer (by its serial number) with the date of the setup.
        /// </summary>
        public void CreateInstalledDeviceSerialInfo()
        {
            var printer = StoredPrinter;
            if (printer != null && this.PrinterCategoryName != null)
            {
                var serial = string.IsNullOrEmpty(printer.SerialNumber) ? AppModelConstants.Constants?.REG_SERIAL_DEFAULT : printer.SerialNumber;
                this.addonPreparationUseCase.SetRegistryInstalledSerealDevice(this.PrinterCategoryName, printer.DeviceID, serial, "DATE", RegistryEntryType.REGENTRY_STRING, Now);
            }
        }

        public void CreateStartmenuOfAppDownload() =>
            this.addonPreparationUseCase.CreateStartmenuShortcut(CreateWebManualUrl(WebManualType.AppMenuManual, StoredPrinter?.DeviceID), AppModelResources.StartMenuManualFolderString, AppModelResources.StartMenuAppDLString);

        public void CreateStartmenuOfLearnPrinterManual() =>
            this.addonPreparationUseCase.CreateStartmenuShortcut(CreateWebManualUrl(WebManualType.StartApp, StoredPrinter?.DeviceID), AppModelResources.StartMenuManualFolderString, AppModelResources.StartMenuLearnMorePrinterString);

        public void CreateStartmenuOfManual() =>
            this.addonPreparationUseCase.CreateStartmenuShortcut(CreateWebManualUrl(WebManualType.AppStaffManual, StoredPrinter?.DeviceID), AppModelResources.StartMenuManualFolderString, AppModelResources.StartMenuWebManualString);

        /// <summary>
        /// Runs the downloaded AWI application; Failure when it was not downloaded.
        /// </summary>
        public ViewProcessResult ExecuteAWI()
        {
            var path = GetDownloadedAppPath(AppModelConstants.Constants?.AWI_APPID);
            if (path == null)
            {
                return ViewProcessResult.Failure;
            }

            var appInfo = this.addonPreparationUseCase.CreateAppExecuteInfo();
            appInfo.AppID = AppModelConstants.Constants.AWI_APPID;
            appInfo.ExePath = path;
            return ToResult(this.addonPreparationUseCase.ExecuteAWI(appInfo));
        }

        /// <summary>
        /// Runs the installed EIR application silently; Failure when it is not installed.
        /// </summary>
        public ViewProcessResult ExecuteEIR_SilentMode()
        {
            if (!this.addonPreparationUseCase.GetEIRExecutePath(out var path))
            {
                return ViewProcessResult.Failure;
            }

            var appInfo = this.addonPreparationUseCase.CreateEIRAppExecuteInfo();
            appInfo.AppID = AppModelConstants.Constants?.EIR_APPID;
            appInfo.ExePath = path;
            return ToResult(this.addonPreparationUseCase.ExecuteEIR_SilentMode(appInfo));
        }

        public void ExecuteEndWebsite()
        {
            var url = this.CreateEndWebSiteURL(WebManualRedirectType.PORTAL_WM);
            if (!string.IsNullOrEmpty(url))
            {
                this.addonPreparationUseCase.OpenEndWebsite(url);
            }
        }

        /// <summary>
        /// Installs the downloaded EIR application; Failure when it was not downloaded.
        /// </summary>
        public ViewProcessResult InstallEIR()
        {
            var path = GetDownloadedAppPath(AppModelConstants.Constants?.EIR_APPID);
            if (path == null)
            {
                return ViewProcessResult.Failure;
            }

            var installer = this.addonPreparationUseCase.CreateAppInstallerInfo();
            installer.AppID = AppModelConstants.Constants.EIR_APPID;
            installer.ExePath = path;
            installer.DeviceID = StoredPrinter?.DeviceID ?? string.Empty;
            installer.PrimaryLangID = LangID;
            return ToResult(this.addonPreparationUseCase.InstallEIR(installer));
        }

        public bool IsLargeFunctionPrinter() => this.PrinterCategoryName == PrinterCategory.MFP.ToString();

        public bool IsNeedEIRExecute() => this.addonPreparationUseCase.IsNeedExecuteEIR();

        public bool IsNeedEIRInstall() => GetDownloadedAppPath(AppModelConstants.Constants?.EIR_APPID) != null;

        /// <summary>
        /// Whether an install asked for a restart of the PC.
        /// </summary>
        public bool IsNeedReboot() =>
            StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly().Any(i => i.IsNeedReboot)
            || StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly().Any(i => i.IsNeedReboot);

        public void SetEndTypeToTargetPrinter(string endScreenType)
        {
            var printer = StoredPrinter;
            if (printer != null)
            {
                printer.GotoWebType = endScreenType;
            }
        }

        /// <summary>
        /// Makes the URL of the end web site (the portal of the redirect server); it is opened by
        /// <see cref="ExecuteEndWebsite"/>, or only kept (<see cref="WebManualRedirectType.OnlyStorage"/>).
        /// </summary>
        public string CreateEndWebSiteURL(WebManualRedirectType redirectType)
        {
            var dictionaries = AppModelDictionaries.Dictionaries;
            var constants = AppModelConstants.Constants;
            if (dictionaries?.FNCRedirectParamDictionary == null || !dictionaries.FNCRedirectParamDictionary.TryGetValue(WebManualRedirectType.PORTAL_WM, out var fnc))
            {
                return string.Empty;
            }

            var sep = constants?.ParamSep ?? "&";
            var url = (constants?.BaseURL_RD ?? string.Empty) + "FNC=" + fnc;
            if (dictionaries.CHAParamDictionary?.TryGetValue(WebManualRedirectType.PORTAL_WM, out var cha) == true)
            {
                url += sep + "CHA=" + cha;
            }

            url += sep + "DEV=" + Uri.EscapeDataString(StoredPrinter?.DeviceID ?? constants?.DeviceDefault ?? string.Empty);
            this.EndWebSiteURL = url;
            return redirectType == WebManualRedirectType.OnlyStorage ? string.Empty : url;
        }

        private static string Now => DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>
        /// MFP or SFP by the driver downloaded, or null when no driver was downloaded.
        /// </summary>
        private string PrinterCategoryName
        {
            get
            {
                var driverApp = DriverApp;
                return driverApp == null ? null : AppModelDictionaries.Dictionaries.DriverAppDictionary[driverApp.AppID];
            }
        }
    }
}
