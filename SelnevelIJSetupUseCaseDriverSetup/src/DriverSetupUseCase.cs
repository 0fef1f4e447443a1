using System.Collections.Generic;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.UseCase.DriverSetup
{
    /// <summary>
    /// Driver Setup Use Case: driver install and its printer queue, default printer, test print, web manual and
    /// the device history in the registry.
    /// </summary>
    public class DriverSetupUseCase : UseCaseBase, IDriverSetupUseCase
    {
        private readonly IDriverSetupService driverSetupService;
        private readonly ITestPrintService testPrintService;
        private readonly IDefaultPrinterService defaultPrinterService;
        private readonly IWebManualService webManualService;
        private readonly IAppInfoRegisterService registerService;
        private readonly ISnmpLanSearchService lanSearchService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceList">サービスリスト</param>
        public DriverSetupUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            // Each service is taken from serviceList by its interface and wrapped by
            // LoggerFactory.CreateAutoLogger. A service that is missing or of another type reaches
            // the wrapper as null from the as cast.
            this.driverSetupService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IDriverSetupService)) as IDriverSetupService);
            this.testPrintService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ITestPrintService)) as ITestPrintService);
            this.defaultPrinterService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IDefaultPrinterService)) as IDefaultPrinterService);
            this.webManualService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IWebManualService)) as IWebManualService);
            this.registerService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            this.lanSearchService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ISnmpLanSearchService)) as ISnmpLanSearchService);
        }

        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            this.registerService.SetRegistryInstalledDevice(printerCategory, deviceID, entry, regType, value);
        }

        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            this.registerService.SetRegistryInstalledSerealDevice(printerCategory, deviceID, serialNumber, entry, regType, value);
        }

        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            this.registerService.SetRegistryLatestDevice(entry, regType, value);
        }

        /// <summary>
        /// Passes the service's result and timeStr through unchanged.
        /// </summary>
        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            return this.registerService.GetSetupStartTimeForApps(out timeStr);
        }

        public void CreateConnectInfo(IPrinter printer)
        {
            this.registerService.CreateConnectInfo(printer);
        }

        public bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            return this.driverSetupService.InstallDriver(drvInstaller, targetPrinter);
        }

        public bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            return this.driverSetupService.AfterInstallDriver(drvInstaller, targetPrinter);
        }

        public void TerminateInstaller()
        {
            // Calls TerminateInstallDriver on the same service that InstallDriver and
            // AfterInstallDriver use.
            this.driverSetupService.TerminateInstallDriver();
        }

        /// <summary>
        /// Makes the given printer (queue) the default printer.
        /// </summary>
        public void SetPrinterIconAsDefault(string targetIcon)
        {
            this.defaultPrinterService.SetAsDefaultPrinter(targetIcon);
        }

        /// <summary>
        /// The printer queue the driver install created.
        /// </summary>
        public string GetInstalledPrinterIcon()
        {
            // Reads the service's PrinterFriendlyName, so it holds whatever that service last set.
            return this.driverSetupService.PrinterFriendlyName;
        }

        /// <summary>
        /// The default printer (queue).
        /// </summary>
        public string GetPrinterIconAsDefault()
        {
            return this.defaultPrinterService.GetDefaultPrinter();
        }

        public bool SendTestPrint(string printerName)
        {
            return this.testPrintService.SendTestPrintData(printerName);
        }

        /// <summary>
        /// The default printer is the user's to set while Windows does not manage it.
        /// </summary>
        public bool IsAvailableDefaultPrinterSetting()
        {
            return this.defaultPrinterService.IsLegacyDefaultPrinterMode();
        }

        public IDrvInstaller CreateDrvInstallerInfo()
        {
            return this.driverSetupService.CreateDrvInstallerInfo();
        }

        /// <summary>
        /// Whether the network printer answers at its address.
        /// </summary>
        public bool CheckInfraPrinterConnection(IInfraPrinter infraPrinter)
        {
            // A null printer or a null address gives false without a search. Otherwise the result
            // is true only when the search at that address returns a printer.
            return infraPrinter?.IPAddress != null && this.lanSearchService.SearchInfraPrinterByIp(infraPrinter.IPAddress) != null;
        }

        public void OpenAddPrintersAndScannersAndWebManual(string url)
        {
            // The Add Printers and Scanners window opens first; if that call throws, the web
            // manual is not opened.
            this.driverSetupService.OpenAddPrintersAndScanners();
            this.webManualService.OpenWebManualViaBrowser(url);
        }
    }
}
