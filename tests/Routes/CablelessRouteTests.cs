using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The cableless setup routes through the screens of group B (2-1u-1, 2-7-x, 2-7u-x, 2-8-x), walked as the window
    /// walks them, from the first of these screens to where the route leaves them.
    /// </summary>
    public class CablelessRouteTests
    {
        private const string HomeAp = "[ap]\nssid=HomeAP\nbssid=001122AABBCC\nchannel=6\nsignal=80\nsecurity=wpa\npassword=secret123\nauth=9\nenc=4\nfrequency=2437000\n";

        private const string OfficeAp = "[ap]\nssid=OfficeAP\nbssid=001122DDEEFF\nchannel=11\nsignal=70\nsecurity=wpa\npassword=office123\nauth=9\nenc=4\nfrequency=2462000\n";

        private const string ClsAp = "[ap]\nssid=Selnevel_ij_12345_Model 100\nbssid=001122334455\nchannel=1\nsignal=60\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n";

        /// <summary>The companion app started the wizard for the printer it found in cableless setup mode.</summary>
        private const string ClsPrinterFound = "\"CLSDEVICEID\":\"Model 100\",\"CLSLAST5OFSERIAL\":\"12345\",\"CLSPRINTERTYPE\":\"IJ\",\"LAUNCHFROM\":\"CLSDetect\"";

        /// <summary>
        /// The PC on its home network, whose key its profile holds (readable by an administrator only), and the
        /// printer in cableless setup mode, which sees the first two access points.
        /// </summary>
        private static string Devices(bool isAdmin, string accessPoints = HomeAp + ClsAp, string printerIp = "ip=127.0.0.2\n") =>
            $"[session]\nadmin={(isAdmin ? 1 : 0)}\n" +
            "[nic]\nindex=1\nname=wlan0\nmac=AABBCCDDEEFF\nip=127.0.0.5\nmask=255.0.0.0\ngateway=127.0.0.1\nwlan=1\nssid=HomeAP\nchannel=6\nauth=9\nenc=4\nsignal=80\n" +
            accessPoints +
            "[profile]\nname=HomeAP\nssid=HomeAP\nkey=secret123\nauth=9\nenc=4\nnic=1\n" +
            "[printer]\nname=Office\nmodel=Model 100\n" + printerIp + "mac=001122334455\nserial=AB012345\nconnection=wireless\n" +
            "deviceid=MFG:Vendor;MDL:Model 100;\ncls.ssid=Selnevel_ij_12345_Model 100\ncnwidss.Dot11InfraSupportFrequencyBand=6\ncnwidss.Dot11APSearchcanResultCount=2\n";

        private static RouteWalker CreateWalker(string devices, bool isAdmin)
        {
            var walker = new RouteWalker(devices, isAdmin, ClsPrinterFound);
            walker.Server.Put("/rmds/ij/ijs/cd/Model%20100/msu/win/0/cd_comp.xml", "<Latest></Latest>");
            return walker;
        }

        /// <summary>The induction screen found the printer and the PC's network fit for cableless setup: the user connects.</summary>
        private static async Task<string> ConnectFromInductionAsync(RouteWalker walker)
        {
            await walker.OpenAsync("CheckCLSInductionViewModel");
            Assert.Equal(new object[] { USetupPopupType.DetectedCLSInduction }, walker.Shown);
            walker.Execute("ConnectCommand");
            return await walker.NextAsync();
        }

        private static ICnwidssSetupInfraInfo SentToPrinter()
        {
            Assert.Equal(CnwidssError.Cnwidss_E_OK, new CnwidssWrapper().GetInfo("127.0.0.2", "001122334455", 1, out ICnwidssSetupInfraInfo sent));
            return sent;
        }

        [Fact]
        public async Task Administrator_SendsTheHomeNetworkWithTheProfilesKey_AndFindsThePrinterOnIt()
        {
            using (var walker = CreateWalker(Devices(true), true))
            {
                Assert.Equal("CLSConnectionViewModel", await ConnectFromInductionAsync(walker));
                Assert.Equal("CLSSendSettingsViewModel", await walker.PassAsync("CLSConnectionViewModel"));
                Assert.Equal("SearchPrinterAfterCLSViewModel", await walker.PassAsync("CLSSendSettingsViewModel"));
                Assert.Equal("CLSConnectionSuccessViewModel", await walker.PassAsync("SearchPrinterAfterCLSViewModel"));
                await walker.OpenAsync("CLSConnectionSuccessViewModel");
                walker.Execute("DefaultNextButtonCommand");
                Assert.Equal("UsUniqueProductsDLViewModel", await walker.NextAsync());

                var sent = SentToPrinter();
                Assert.Equal(("HomeAP", "secret123"), (sent.Dot11InfraSsid, sent.Dot11InfraWpaPasskey));
            }
        }

        [Fact]
        public async Task StandardUser_GivesTheHomeNetworksPassword_AndTheSettingsGoThroughTheNonAdminScreens()
        {
            using (var walker = CreateWalker(Devices(false), false))
            {
                Assert.Equal("UsCLSConnectionViewModel", await ConnectFromInductionAsync(walker));

                // The profile's key is not readable: the password of the PC's network is asked for.
                await walker.OpenAsync("UsCLSConnectionViewModel");
                Assert.Equal(new object[] { USetupPopupType.InputPasswordWithoutSelectSsid }, walker.Shown);
                Assert.Equal("HomeAP", walker.Get<string>("SSIDString"));
                walker.Set("ApPassword", "short");
                walker.Execute("InputPasswordWithoutSelectSsidNextButtonCommand");
                Assert.Equal(SelectSsidErrorState.Security, walker.Get<SelectSsidErrorState>("ErrorState"));
                walker.Set("ApPassword", "secret123");
                walker.Execute("InputPasswordWithoutSelectSsidNextButtonCommand");
                Assert.Equal("CLSSendSettingsForNonAdminUserViewModel", await walker.NextAsync());

                Assert.Equal("SearchPrinterAfterCLSForNonAdminUserViewModel", await walker.PassAsync("CLSSendSettingsForNonAdminUserViewModel"));
                Assert.Equal("CLSConnectionSuccessViewModel", await walker.PassAsync("SearchPrinterAfterCLSForNonAdminUserViewModel"));
                await walker.OpenAsync("CLSConnectionSuccessViewModel");
                walker.Execute("DefaultNextButtonCommand");
                Assert.Equal("PrinterInfoDLAfterConnectViewModel", await walker.NextAsync());

                var sent = SentToPrinter();
                Assert.Equal(("HomeAP", "secret123"), (sent.Dot11InfraSsid, sent.Dot11InfraWpaPasskey));
            }
        }

        /// <summary>
        /// The printer does not see the PC's network: the user chooses another from the printer's list. Set to it,
        /// the printer is not found from the PC's network, so the PC joins the other one for a while and finds it
        /// there; the user keeps the PC there, or takes it back to its own network.
        /// </summary>
        [Theory]
        [InlineData("ContinueCommand", "CLSConnectWithWifiProfileViewModel", "CLSConnectionSuccessViewModel")]
        [InlineData("ReturnToOriginalSsidCommand", "CLSReturnPCSsidViewModel", "CLSFailAfterReturnPCSsidViewModel")]
        public async Task ChosenNetwork_ThePCJoinsItToFindThePrinter_ThenStaysOrGoesBack(string choice, string next, string last)
        {
            var devices = Devices(true, OfficeAp + ClsAp + HomeAp);
            using (var walker = CreateWalker(devices, true))
            {
                Assert.Equal("CLSConnectionViewModel", await ConnectFromInductionAsync(walker));

                await walker.OpenAsync("CLSConnectionViewModel");
                Assert.Empty(walker.Shown);
                walker.Set("SelectedAccessPoint", walker.Get<ObservableCollection<IMSetupAccessPoint>>("DetectedAccessPoints")[0]);
                walker.Execute("SelectSSIDNextButtonCommand");
                Assert.Equal(new object[] { PopupType.InputPasswordPopup }, walker.Shown);
                walker.Set("ApPassword", "office123");
                walker.Execute("InputPasswordNextButtonCommand");
                Assert.Equal("CLSSendSettingsViaSelectSsidViewModel", await walker.NextAsync());
                Assert.Equal("SearchPrinterAfterCLSViaSelectSsidViewModel", await walker.PassAsync("CLSSendSettingsViaSelectSsidViewModel"));
                var sent = SentToPrinter();
                Assert.Equal(("OfficeAP", "office123"), (sent.Dot11InfraSsid, sent.Dot11InfraWpaPasskey));

                // The printer on the other network does not answer from the PC's.
                walker.ChangeDevices(Devices(true, OfficeAp + ClsAp + HomeAp, string.Empty));
                Assert.Equal("CLSChangePCSsidViewModel", await walker.PassAsync("SearchPrinterAfterCLSViaSelectSsidViewModel"));

                await walker.OpenAsync("CLSChangePCSsidViewModel");
                Assert.Equal(new object[] { PopupType.CheckChangePCSsidPopup }, walker.Shown);
                walker.Execute("DefaultNextButtonCommand");
                Assert.Equal("CLSSearchPrinterAfterChangePCSsidViewModel", await walker.NextAsync());

                walker.ChangeDevices(devices);
                await walker.OpenAsync("CLSSearchPrinterAfterChangePCSsidViewModel");
                Assert.True(walker.Get<bool>("IsInternetEnabled"));
                walker.Execute(choice);
                Assert.Equal(next, await walker.NextAsync());
                Assert.Equal(last, await walker.PassAsync(next));
            }
        }

        [Fact]
        public async Task PrinterNotConnected_CablelessSetupFails_AndTheManualLeadsToLookingForThePrinter()
        {
            using (var walker = CreateWalker(Devices(true, printerIp: string.Empty), true))
            {
                Assert.Equal("CLSConnectionViewModel", await ConnectFromInductionAsync(walker));
                Assert.Equal("CLSFailViewModel", await walker.PassAsync("CLSConnectionViewModel"));
                await walker.OpenAsync("CLSFailViewModel");
                walker.Execute("DefaultNextButtonCommand");
                Assert.Equal("WebTRLManualViewModel", await walker.NextAsync());
                await walker.OpenAsync("WebTRLManualViewModel");
                walker.Execute("DefaultNextButtonCommand");
                Assert.Equal("SearchTargetWirelessPrinterViewModel", await walker.NextAsync());
            }
        }

        /// <summary>
        /// No key on the printer: the user is told how to put it into cableless setup mode while it is looked for;
        /// the printer found, not known before, is confirmed by its name and taken as the target.
        /// </summary>
        [Fact]
        public async Task NoWCKey_ThePrinterFoundInTheBackground_IsConfirmedAndTakenAsTheTarget()
        {
            using (var walker = new RouteWalker(Devices(true), true))
            {
                await walker.OpenAsync("WCKeyCheckViewModel");
                walker.Execute("InnerGotoWCNoCommand");
                Assert.Equal("UsWebTRLCLSViewModel", await walker.NextAsync());

                await walker.OpenAsync("UsWebTRLCLSViewModel");
                Assert.Equal(new object[] { PopupType.CLSConfirmPrinterNamePopup }, walker.Shown);
                Assert.Equal(("Model 100", "HomeAP"), (walker.Get<string>("TargetClsPrinterName"), walker.Get<string>("TargetSsidName")));
                walker.Execute("ConnectCommand");
                Assert.Equal("UsPrinterInfoDLAfterCLSInductionViewModel", await walker.NextAsync());
                Assert.Equal("SetTargetAndConnectCommand", ActivityHistory.LastCommandAsClone.CommandName);
            }
        }

        [Fact]
        public async Task AlternativeMethodWhileLookingForThePrinter_CancelsTheSearch_AndLeadsToTheManual()
        {
            using (var walker = new RouteWalker(Devices(true, HomeAp), true))
            {
                var shown = walker.Open("UsWebTRLCLSViewModel");
                walker.Execute("AlternativeMethodCommand");
                Assert.Equal("WebTRLManualViewModel", await walker.NextAsync());
                await shown;
                Assert.Equal(ViewProcessResult.Cancel, ActivityHistory.LastProcessAsClone.ProcessResult);
            }
        }
    }
}
