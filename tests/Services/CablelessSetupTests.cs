using System.Linq;
using System.Threading;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Services
{
    /// <summary>
    /// Cableless setup as the connection use case runs it: the printer in cableless setup mode and the access
    /// points found, the PC checked, the printer connected and its access point search, the access point sent.
    /// </summary>
    public class CablelessSetupTests
    {
        private const string Pc =
            "[nic]\nindex=1\nname=wlan0\nmac=AABBCCDDEEFF\nip=127.0.0.5\nmask=255.0.0.0\ngateway=127.0.0.1\nwlan=1\nssid=HomeAP\nchannel=6\nauth=9\nenc=4\nsignal=80\n" +
            "[ap]\nssid=HomeAP\nbssid=001122AABBCC\nchannel=6\nsignal=80\nsecurity=wpa\npassword=secret123\nauth=9\nenc=4\nfrequency=2437000\n" +
            "[ap]\nssid=Selnevel_ij_12345_Model 100\nbssid=001122334455\nchannel=1\nsignal=60\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n" +
            "[profile]\nname=HomeAP\nssid=HomeAP\nkey=secret123\nauth=9\nenc=4\nnic=1\n" +
            "[printer]\nname=Office\nmodel=Model 100\nip=127.0.0.2\nmac=001122334455\nserial=AB012345\nconnection=wireless\n" +
            "deviceid=MFG:Vendor;MDL:Model 100;\ncls.ssid=Selnevel_ij_12345_Model 100\ncnwidss.Dot11InfraSupportFrequencyBand=6\ncnwidss.Dot11APSearchcanResultCount=2\n";

        [Fact]
        public void CablelessSetup_FindsTheClsPrinter_ChecksThePc_ConnectsIt_AndSendsTheAccessPoint()
        {
            using (new WrappersDevices(Pc))
            {
                var useCase = (ConnectionUseCase)ServicesWiring.CreateFactory(isAdminAuth: true).CreateUseCase(typeof(ConnectionUseCase));

                // This search fills DetectedAllPrinters, and the cableless printer is taken from
                // that list. It has to run before the check and the connect.
                Assert.Equal(SearchResult.Finished, useCase.SearchClsPrintersAndAps(new CancellationTokenSource()));
                var clsPrinter = Assert.Single(useCase.DetectedAllPrinters.OfType<IClsPrinter>());

                // The nic and the PC's access point handed out here are what the connect and send
                // steps below work on.
                Assert.Equal(CLSInductionResult.Success, useCase.CheckExecutableManualCLS(out var nic, out var homeAp));
                Assert.Equal("HomeAP", homeAp.Ssid);

                Assert.Equal(CLSProcessResult.Success, useCase.ConnectAndApSearchByPrinter(nic, homeAp, clsPrinter));
                Assert.Contains(useCase.ApsDetectedByPrinter, ap => ap.Ssid == "HomeAP");

                // The PC's access point, with the key of its stored profile, goes to the printer.
                Assert.Equal(CLSProcessResult.Success, useCase.SendApInfoToPrinter(null));
                Assert.Equal(CnwidssError.Cnwidss_E_OK, new CnwidssWrapper().GetInfo("127.0.0.2", "001122334455", nic.NicIndex, out ICnwidssSetupInfraInfo sent));
                Assert.Equal(("HomeAP", "secret123"), (sent.Dot11InfraSsid, sent.Dot11InfraWpaPasskey));
            }
        }
    }
}
