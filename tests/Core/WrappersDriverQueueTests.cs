using System.IO;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwiimm;
using Xunit;

namespace Selnevel.Tests.Core
{
    public class WrappersDriverQueueTests
    {
        /// <summary>
        /// One network printer whose model, address, MAC and driver version the created queue must
        /// echo back.
        /// </summary>
        private const string Printer = "[printer]\nname=Office\nmodel=Model 100\nip=127.0.0.2\nmac=001122334455\ndriverversion=42\n";

        [Fact]
        public void ExecuteAfterInstallAndCreatePort_AfterInstallingWithANetworkPort_ListsTheQueueAgainLater()
        {
            using (var devices = new WrappersDevices(Printer))
            {
                // The driver installer's folder holds the library, where DriverSetupService looks for it.
                Directory.CreateDirectory(Path.Combine(devices.Folder, "LIB64"));
                // An empty file is enough for LoadLibraryCnwiimm to succeed. Without any file at
                // the path, the load fails (see the next test).
                File.WriteAllBytes(Path.Combine(devices.Folder, "LIB64", "cnwiimm6.dll"), new byte[0]);
                var cnwiimm = new CnwiimmWrapper();
                Assert.True(cnwiimm.LoadLibraryCnwiimm(Path.Combine(devices.Folder, "LIB64\\cnwiimm6.dll")));
                try
                {
                    var instance = cnwiimm.CreateInstance(devices.Folder, "Model 100", true, false, 1033);
                    Assert.Equal(CnwiimmErrorCode.Ok, cnwiimm.InstallDriverAndCheckPortType(instance, "127.0.0.2", string.Empty, "001122334455", CnwiimmPortType.NoSpecified, true));
                    // With true, the instance installs and creates the queue and its port, which
                    // are returned in created.
                    Assert.Equal(CnwiimmErrorCode.Ok, cnwiimm.ExecuteAfterInstallAndCreatePort(instance, true, out var created));
                    cnwiimm.DestroyInstance(instance);

                    instance = cnwiimm.CreateInstance(devices.Folder, "Model 100", true, false, 1033);
                    // With false, a fresh instance creates nothing and still lists the queue made
                    // by the first install.
                    Assert.Equal(CnwiimmErrorCode.Ok, cnwiimm.ExecuteAfterInstallAndCreatePort(instance, false, out var found));
                    cnwiimm.DestroyInstance(instance);

                    var queue = Assert.Single(created);
                    Assert.Equal("Model 100", queue.PrinterFriendlyName);
                    // The port name is "IP_" followed by the printer's address.
                    Assert.Equal("IP_127.0.0.2", queue.PortName);
                    Assert.Equal(42UL, queue.DriverVersion);
                    Assert.Equal(queue.PortName, Assert.Single(found).PortName);
                }
                finally
                {
                    // Freed in finally, so failing asserts do not leave the library loaded.
                    cnwiimm.FreeLibraryCnwiimm();
                }
            }
        }

        [Fact]
        public void LoadLibraryCnwiimm_WithoutTheLibraryInTheDriverFolder_Fails()
        {
            using (var devices = new WrappersDevices(Printer))
            {
                // With no LIB64 folder, the load returns false rather than throwing.
                Assert.False(new CnwiimmWrapper().LoadLibraryCnwiimm(Path.Combine(devices.Folder, "LIB64\\cnwiimm6.dll")));
            }
        }
    }
}
