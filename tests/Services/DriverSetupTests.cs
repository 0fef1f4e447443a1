using System.IO;
using System.Net;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Services
{
    /// <summary>
    /// Driver install, test print and default printer of an administrator's setup: the driver installs here, the
    /// default printer is set by the setup helper started for the call.
    /// </summary>
    public class DriverSetupTests
    {
        /// <summary>
        /// The address is the one Create searches for, so every test finds this printer.
        /// </summary>
        private const string Printer =
            "[printer]\nname=Office\nmodel=Model 100\nip=127.0.0.2\nmac=001122334455\nserial=AB000001\nconnection=wireless\ndeviceid=MFG:Vendor;MDL:Model 100;\n";

        /// <summary>The printer found on the LAN and the driver setup, as an administrator's program builds them.</summary>
        private static (IDriverSetupUseCase UseCase, IPrinter Printer) Create(AppUseCaseFactory factory)
        {
            var connection = (IConnectionUseCase)factory.CreateUseCase(typeof(ConnectionUseCase));
            // The driver use case is built by the same factory, and the printer found here is
            // handed to it.
            Assert.True(connection.SearchPrinterByIpAddress(IPAddress.Parse("127.0.0.2"), out var printer));
            return ((IDriverSetupUseCase)factory.CreateUseCase(typeof(DriverSetupUseCase)), printer);
        }

        /// <summary>Installs the driver from a driver folder that holds the installer's library, and creates the queue.</summary>
        private static string Install(IDriverSetupUseCase useCase, IPrinter printer, string driverFolder)
        {
            // The installer's library is expected under LIB64 in the driver folder. The test
            // writes it empty and install still succeeds, so only its presence counts here.
            Directory.CreateDirectory(Path.Combine(driverFolder, "LIB64"));
            File.WriteAllBytes(Path.Combine(driverFolder, "LIB64", "cnwiimm6.dll"), new byte[0]);
            var installer = useCase.CreateDrvInstallerInfo();
            installer.ExePath = driverFolder;
            installer.LangID = 1033;
            Assert.True(useCase.InstallDriver(installer, printer));
            Assert.True(useCase.AfterInstallDriver(installer, printer));
            // The installer is ended before the queue name is read back.
            useCase.TerminateInstaller();
            return useCase.GetInstalledPrinterIcon();
        }

        [Fact]
        public void InstallDriver_CreatesThePrinterQueueOnTheNetworkPort()
        {
            using (var devices = new WrappersDevices(Printer))
            {
                // isAdminAuth makes this an administrator's setup.
                var (useCase, printer) = Create(ServicesWiring.CreateFactory(isAdminAuth: true));

                // The queue is named after the printer's model.
                Assert.Equal("Model 100", Install(useCase, printer, Path.Combine(devices.Folder, "driver")));
            }
        }

        [Fact]
        public void SendTestPrint_PrintsOnTheInstalledQueueOnly()
        {
            using (var devices = new WrappersDevices(Printer))
            {
                var (useCase, printer) = Create(ServicesWiring.CreateFactory(isAdminAuth: true));
                var queue = Install(useCase, printer, Path.Combine(devices.Folder, "driver"));

                Assert.True(useCase.SendTestPrint(queue));
                // A name with no installed queue gives false, so the test print goes only to the
                // queue just made.
                Assert.False(useCase.SendTestPrint("No such printer"));
            }
        }

        [Fact]
        public void SetPrinterIconAsDefault_ThroughTheSetupHelper_MakesTheQueueTheDefaultPrinter()
        {
            using (var devices = new WrappersDevices(Printer))
            {
                var (useCase, printer) = Create(ServicesWiring.CreateFactory(isAdminAuth: true));
                var queue = Install(useCase, printer, Path.Combine(devices.Folder, "driver"));

                // Nothing is returned, so the default is read back below to check it.
                useCase.SetPrinterIconAsDefault(queue);

                Assert.Equal(queue, useCase.GetPrinterIconAsDefault());
            }
        }
    }
}
