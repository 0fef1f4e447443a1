using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The driver install screens (group C): the install without the driver, the search after it searching again
    /// (the whole download and driver install routes are walked in WholeRouteTests).
    /// </summary>
    public class GroupCDriverTests
    {
        internal const string NetworkPrinter =
            "[printer]\nname=Office\nmodel=TS100\nip=127.0.0.2\nmac=001122334455\nserial=AB000001\nconnection=wireless\ndeviceid=MFG:Vendor;MDL:TS100;\n";

        internal const string UsbPrinter =
            "[printer]\nname=Desk\nmodel=TS300\nport=USB001\nusbvid=1193\nusbpid=4096\nserial=AB000003\n" +
            "deviceid=MFG:Vendor;MDL:TS300;SOJ:CHMPu;CID:VENDOR_IJP;SER:AB000003;\n";

        /// <summary>Where the catalogue of a model is (MODEL_LATEST_XML_URL's path).</summary>
        internal static string ModelCatalogue(string model) => $"/rmds/ij/ijs/cd/{model}/msu/win/0/cd_comp.xml";

        /// <summary>The driver application (ID and module files) as its install loads it: a folder with the installer's library.</summary>
        internal static readonly (string, (string, string)[]) Driver = ("MD__", new[] { ("LIB64/cnwiimm6.dll", string.Empty) });

        [Fact]
        public void DriverInstall_WithoutTheDriver_ShowsTheInstallErrorPopup_WhoseInterruptEndsTheSetup()
        {
            using (var walker = RouteWalker.StartWizard(UsbPrinter))
            {
                var connection = walker.UseCase<USetupConnectionUseCase>();
                Assert.Equal(ViewProcessResult.Success, connection.SearchUsbPrinters());
                Assert.True(connection.SetTargetPrinterAsUsb());

                Assert.Equal("Popup:InstallError", walker.Show("UsDriverInstallViewModel"));
                Assert.Equal("Close", walker.Execute("InterruptSetupCommand"));
            }
        }

        /// <summary>The printer not found after the install: the popup's Search again searches until it is found.</summary>
        [Fact]
        public void SearchAfterDriverInstall_PrinterGone_SearchesAgainFromThePopup()
        {
            using (var walker = RouteWalker.StartWizard(NetworkPrinter))
            {
                var connection = walker.UseCase<USetupConnectionUseCase>();
                connection.SetIPSearchInfo("127.0.0.2");
                Assert.Equal(ViewProcessResult.Success, connection.SearchTargetPrinterByIpAddress(connection.IPSearchInfo));
                connection.SaveStorageIPSearchPrinterForStep3();
                walker.SetDevices(string.Empty);

                Assert.Equal("Popup:ConnectionFailPopup", walker.Show("SearchPrinterAfterDriverInstallViewModel"));
                Assert.Equal("Popup:ConnectionFailPopup", walker.Execute("SearchAgainCommand"));
                walker.SetDevices(NetworkPrinter);
                Assert.Equal("Next", walker.Execute("SearchAgainCommand"));
                Assert.Equal("UsQueueCreatingViewModel", walker.NextName);
            }
        }
    }
}
