using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IUseCases;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The driver screens' use case over the core's driver setup: it installs the downloaded printer driver
    /// for the target printer, then checks the connection and finishes the install.
    /// </summary>
    public class MSetupDriverSetupUseCase : MSetupUseCaseBase, IMSetupDriverSetupUseCase
    {
        private readonly IDriverSetupUseCase driverSetupUseCase;

        private DriverInstallProcessStep driverInstallProcessStep;

        private CnwiimmModeType installModeType;

        private Action createRegistryAfterInstallDriver;

        public MSetupDriverSetupUseCase(object useCase)
            : base(useCase)
        {
            this.driverSetupUseCase = useCase as IDriverSetupUseCase;
        }

        /// <summary>
        /// USB or NET: how the target printer is connected.
        /// </summary>
        public string PrinterInterface => StoredPrinter is IUsbPrinter ? DriverInstallProcessStep.USB.ToString() : DriverInstallProcessStep.NET.ToString();

        public DriverInstallProcessStep DriverInstallProcessStep
        {
            get => this.driverInstallProcessStep;
            set => this.SetProperty(ref this.driverInstallProcessStep, value);
        }

        /// <summary>
        /// MFP or SFP by the driver application downloaded; Other when none was.
        /// </summary>
        public PrinterCategory PrinterCategory
        {
            get
            {
                var driverApp = DriverApp;
                return driverApp != null && (AppModelDictionaries.Dictionaries?.DriverAppDictionary?.TryGetValue(driverApp.AppID, out var category) ?? false)
                    && Enum.TryParse(category, out PrinterCategory printerCategory) ? printerCategory : PrinterCategory.Other;
            }
        }

        public CnwiimmModeType InstallModeType
        {
            get => this.installModeType;
            set => this.SetProperty(ref this.installModeType, value);
        }

        public Action CreateRegistryAfterInstallDriver
        {
            get => this.createRegistryAfterInstallDriver;
            set => this.SetProperty(ref this.createRegistryAfterInstallDriver, value);
        }

        /// <summary>
        /// The installer of the last install, or null.
        /// </summary>
        private static IDrvInstaller LastInstaller => StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly().LastOrDefault();

        /// <summary>
        /// Install, connection check and the end of the install, one after the other while each succeeds; the step
        /// reached tells the screen after SmartGS where to go on: the install (AddDriverPackages), the printer's
        /// search (UpdateDevice), the queue (StartAssociated), or past them all (StartDeviceListChangeDetector).
        /// </summary>
        public void ContinuousDriverInstall()
        {
            this.DriverInstallProcessStep = DriverInstallProcessStep.AddDriverPackages;
            if (this.InstallDriver() == ViewProcessResult.Success)
            {
                this.DriverInstallProcessStep = DriverInstallProcessStep.UpdateDevice;
                if (this.CheckPrinterConnection() == ViewProcessResult.Success)
                {
                    this.DriverInstallProcessStep = DriverInstallProcessStep.StartAssociated;
                    if (this.AfterInstallDriver() == ViewProcessResult.Success)
                    {
                        this.DriverInstallProcessStep = DriverInstallProcessStep.StartDeviceListChangeDetector;
                    }
                }
            }
        }

        public ViewProcessResult InstallDriver()
        {
            var printer = StoredPrinter;
            var driverApp = DriverApp;
            if (printer == null || driverApp == null)
            {
                return ViewProcessResult.Failure;
            }

            var installer = this.driverSetupUseCase.CreateDrvInstallerInfo();
            installer.AppID = driverApp.AppID;
            installer.ExePath = driverApp.AppFileFullPath;
            installer.ModeType = this.InstallModeType;
            installer.LangID = LangID;
            installer.IsGASendAgree = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault()?.IsAgreeSendGAforInstalledApps ?? false;
            return ToResult(this.driverSetupUseCase.InstallDriver(installer, printer));
        }

        /// <summary>
        /// A network printer must answer; a USB printer needs no check.
        /// </summary>
        public ViewProcessResult CheckPrinterConnection()
        {
            var printer = StoredPrinter;
            return printer is IInfraPrinter infraPrinter ? ToResult(this.driverSetupUseCase.CheckInfraPrinterConnection(infraPrinter)) : ToResult(printer != null);
        }

        public ViewProcessResult AfterInstallDriver()
        {
            var installer = LastInstaller;
            var printer = StoredPrinter;
            if (installer == null || printer == null || !this.driverSetupUseCase.AfterInstallDriver(installer, printer))
            {
                return ViewProcessResult.Failure;
            }

            this.CreateRegistryAfterInstallDriver?.Invoke();
            return ViewProcessResult.Success;
        }

        public bool IsAvailableDefaultPrinterSetting() => this.driverSetupUseCase.IsAvailableDefaultPrinterSetting();

        /// <summary>
        /// A test page can be printed once the driver is installed.
        /// </summary>
        public bool IsAvailableTestPrint() => LastInstaller?.IsSuccess == true;

        /// <summary>
        /// Whether the installed printer is already the default printer.
        /// </summary>
        public bool IsCheckedDefaultPrinterSetting()
        {
            var installed = this.driverSetupUseCase.GetInstalledPrinterIcon();
            return !string.IsNullOrEmpty(installed) && installed == this.driverSetupUseCase.GetPrinterIconAsDefault();
        }

        /// <summary>
        /// A network printer has to be searched for after the install; a USB printer never.
        /// </summary>
        public bool IsNeedSearchForExistenceCheck() => StoredPrinter is IInfraPrinter;

        public void SendTestPrint() => this.driverSetupUseCase.SendTestPrint(this.driverSetupUseCase.GetInstalledPrinterIcon());

        public void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault)
        {
            if (isSetInstalledIconAsDefault)
            {
                this.driverSetupUseCase.SetPrinterIconAsDefault(this.driverSetupUseCase.GetInstalledPrinterIcon());
            }
        }

        public void TerminateInstaller() => this.driverSetupUseCase.TerminateInstaller();
    }
}
