using System.Linq;
using System.Net;
using System.Threading;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Services
{
    /// <summary>Printer searches of the connection use case, as the factory builds it, over the LAN and USB stand-ins.</summary>
    public class LanSearchTests
    {
        /// <summary>The wireless printer comes last: the LAN search keeps the printers of its latest answer only.</summary>
        private const string Printers =
            "[printer]\nname=Lab\nmodel=Model 200\nip=127.0.0.3\nmac=001122334466\nserial=AB000002\nconnection=wired\ndeviceid=MFG:Vendor;MDL:Model 200;\n" +
            "[printer]\nname=Local\nmodel=Model 400\nip=127.0.0.1\nmac=001122334477\nserial=AB000004\nconnection=wired\ndeviceid=MFG:Vendor;MDL:Model 400;\n" +
            "[printer]\nname=Desk\nmodel=Model 300\nport=USB001\nusbvid=1193\nusbpid=4096\nserial=AB000003\n" +
            "deviceid=MFG:Vendor;MDL:Model 300;SOJ:CHMPu;CID:VENDOR_IJP;SER:AB000003;\n" +
            "[printer]\nname=Office\nmodel=Model 100\nip=127.0.0.2\nmac=001122334455\nserial=AB000001\nconnection=wireless\ndeviceid=MFG:Vendor;MDL:Model 100;\n";

        /// <summary>
        /// Each test builds its own use case, so detected printers never carry over between tests.
        /// </summary>
        private static ConnectionUseCase CreateUseCase() => (ConnectionUseCase)ServicesWiring.Create<IConnectionUseCase>(typeof(ConnectionUseCase));

        /// <summary>
        /// Only LAN printers have an address, and sorting keeps the comparison independent of the
        /// order of answers.
        /// </summary>
        private static string[] FoundAddresses(ConnectionUseCase useCase) =>
            useCase.DetectedAllPrinters.OfType<IInfraPrinter>().Select(p => p.IPAddressStr).OrderBy(a => a).ToArray();

        [Theory]
        [InlineData(true, new[] { "127.0.0.2" })]
        [InlineData(false, new[] { "127.0.0.1", "127.0.0.3" })]
        public void SearchWifiOrWiredLanPrinters_FindsThePrintersOnThatLinkOnly(bool wireless, string[] expected)
        {
            using (new WrappersDevices(Printers))
            {
                var useCase = CreateUseCase();
                var result = wireless ? useCase.SearchWifiLanPrinters(new CancellationTokenSource()) : useCase.SearchWiredLanPrinters(new CancellationTokenSource());

                Assert.Equal(SearchResult.Finished, result);
                Assert.Equal(expected, FoundAddresses(useCase));
            }
        }

        [Fact]
        public void SearchAllPrintersAndAps_FindsTheLanAndUsbPrinters()
        {
            using (new WrappersDevices(Printers))
            {
                var useCase = CreateUseCase();

                Assert.Equal(SearchResult.Finished, useCase.SearchAllPrintersAndAps(new CancellationTokenSource()));
                // The USB printer has no address, so it is checked apart from the LAN printers.
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3" }, FoundAddresses(useCase));
                Assert.Equal("USB001", Assert.Single(useCase.DetectedAllPrinters.OfType<IUsbPrinter>()).PortName);
            }
        }

        [Fact]
        public void SearchTargetWifiLanPrinter_FindsTheChosenPrinterAgain()
        {
            using (new WrappersDevices(Printers))
            {
                var useCase = CreateUseCase();
                useCase.SearchWifiLanPrinters(new CancellationTokenSource());
                // Single holds because the wireless search finds only the one wireless printer.
                var chosen = useCase.DetectedAllPrinters.Single();

                // target is passed by ref and may be replaced, so chosen is kept for the
                // comparison.
                var target = chosen;
                Assert.True(useCase.SearchTargetWifiLanPrinter(ref target, null));
                Assert.True(chosen.IsSamePrinter(target));
            }
        }

        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("localhost")]
        public void SearchPrinterByIpAddressOrHostName_FindsThePrinterThere(string address)
        {
            using (new WrappersDevices(Printers))
            {
                var useCase = CreateUseCase();
                // A host name does not parse as an address, so it goes to the host-name search.
                var found = IPAddress.TryParse(address, out var ip)
                    ? useCase.SearchPrinterByIpAddress(ip, out var printer) ? printer : null
                    : useCase.SearchPrinterByHostName(address, out printer) ? printer : null;

                Assert.Equal("AB000004", found?.SerialNumber);
            }
        }

        [Fact]
        public void SearchPrinterByIpAddress_WithNoPrinterThere_FindsNone()
        {
            using (new WrappersDevices(Printers))
            {
                // No printer section has 127.0.0.9. The search returns false and leaves the out
                // printer null.
                Assert.False(CreateUseCase().SearchPrinterByIpAddress(IPAddress.Parse("127.0.0.9"), out var printer));
                Assert.Null(printer);
            }
        }

        [Fact]
        public void SearchUsbPrinters_FindsTheSupportedPrinterOnItsPort()
        {
            using (new WrappersDevices(Printers))
            {
                var useCase = CreateUseCase();

                Assert.Equal(SearchResult.Finished, useCase.SearchUsbPrinters());
                var printer = Assert.Single(useCase.DetectedAllPrinters.OfType<IUsbPrinter>());
                // The serial is read through IPrinter.
                Assert.Equal(("USB001", "AB000003"), (printer.PortName, ((IPrinter)printer).SerialNumber));
            }
        }
    }
}
