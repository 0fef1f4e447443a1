using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// Each job's route walked as the window walks it, from the wizard's first screen (the common products download,
    /// "1-2-1") to its close, over the wizard started by its own /U mode, the device stand-ins and the content server,
    /// whose catalogues list the setup helper and the driver for this PC's Windows 10.
    /// </summary>
    public class WholeRouteTests
    {
        /// <summary>This PC on its home Wi-Fi, whose key its profile holds.</summary>
        private const string Pc = SmartGSRouteTests.HomeWifi;

        /// <summary>This PC on the wired LAN only.</summary>
        private const string WiredPc = "[nic]\nindex=1\nname=eth0\nmac=AABBCCDDEE00\nip=127.0.0.6\nmask=255.0.0.0\ngateway=127.0.0.1\n";

        /// <summary>The access point of the printer "TS200" in cableless setup mode (serial ending 00003, as the companion app names it).</summary>
        private const string ClsAp = "[ap]\nssid=Selnevel_ij_00003_TS200\nbssid=001122334477\nchannel=1\nsignal=60\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n";

        private static readonly string[] Start = { "UsCommonProductsDLViewModel", "LaunchSetupHelperViewModel", "UsEspInstallViewModel", "UsCheckLocationServiceViewModel" };

        private static readonly string[] FullSearch = { "UsCheckPowerSupplyViewModel", "UsSearchFullPrinterViewModel" };

        private static readonly string[] ListedPrinter = { "UsSearchFullPrinterSuccessViewModel", "UsPrinterInfoDLViewModel" };

        private static readonly string[] NetworkCheck = { "UsConnectionCheckForNWPrinterViewModel", "ConnectionCheckForNWPrinterSuccessViewModel" };

        private static readonly string[] DriverInstall = { "UsUniqueProductsDLViewModel", "GetDeviceCapabilityViewModel", "UsDriverInstallViewModel" };

        private static readonly string[] SearchAndQueue = { "SearchPrinterAfterDriverInstallViewModel", "UsQueueCreatingViewModel" };

        private static readonly string[] Finish = { "GetDeviceStatusFirstViewModel", "GetDeviceStatusForAutoRomUpdateViewModel", "UsFinishSetupViewModel", "Close", "UStoCP:SUCCESS" };

        private static readonly string[] ClsSettings = { "CLSSendSettingsViewModel", "SearchPrinterAfterCLSViewModel", "CLSConnectionSuccessViewModel" };

        /// <summary>
        /// A printer (serial and MAC of its own: the wizard keeps every printer it met) whose initial setup is done
        /// and whose automatic firmware update is on; <paramref name="smartGSState"/>, when given, is the setup state
        /// it reports, SmartGS offered, with the support code 1000 of its setup step.
        /// </summary>
        private static string Printer(string serial, string connection, string smartGSState = null)
        {
            var code = smartGSState == null ? string.Empty : "1000";
            return $"[printer]\nname=Printer {serial}\nmodel=TS100\nmac=0011223344{serial.Substring(6)}\nserial={serial}\n" +
                $"deviceid=MFG:Vendor;MDL:TS100;SOJ:CHMPu;CID:VENDOR_IJP;SER:{serial};\n" + connection +
                SmartGSRouteTests.Ivec("GetStatus", smartGSState == null ? string.Empty : $"<vcn:printer_setup><vcn:main_status>{smartGSState}</vcn:main_status></vcn:printer_setup>",
                    $"<vcn:pdr>9</vcn:pdr><vcn:isu>{(smartGSState == null ? 0 : 1)}</vcn:isu><ivec:current_support_code>{code}</ivec:current_support_code>") +
                SmartGSRouteTests.Ivec("GetCapability", (smartGSState == null ? string.Empty : "<vcn:printer_setup>1</vcn:printer_setup>") + "<vcn:auto_printer_rom_update>1</vcn:auto_printer_rom_update>") +
                SmartGSRouteTests.Ivec("GetConfiguration", "<vcn:auto_printer_rom_update>ON</vcn:auto_printer_rom_update>");
        }

        /// <summary>The printer "TS200" in cableless setup mode, answering at its address once the PC is on its access point.</summary>
        private static string ClsPrinter(bool isReachable) =>
            "[printer]\nname=New\nmodel=TS200\n" + (isReachable ? "ip=127.0.0.2\n" : string.Empty) + "mac=001122334477\nserial=CL100003\nconnection=wireless\n" +
            "deviceid=MFG:Vendor;MDL:TS200;\ncls.ssid=Selnevel_ij_00003_TS200\ncnwidss.Dot11InfraSupportFrequencyBand=6\ncnwidss.Dot11APSearchcanResultCount=2\n" +
            SmartGSRouteTests.Ivec("GetStatus", string.Empty, "<vcn:pdr>9</vcn:pdr><vcn:isu>0</vcn:isu><ivec:current_support_code></ivec:current_support_code>") +
            SmartGSRouteTests.Ivec("GetCapability", "<vcn:auto_printer_rom_update>1</vcn:auto_printer_rom_update>") +
            SmartGSRouteTests.Ivec("GetConfiguration", "<vcn:auto_printer_rom_update>ON</vcn:auto_printer_rom_update>");

        private static string Session(bool isAdmin) => "[session]\nadmin=" + (isAdmin ? "1" : "0") + "\n";

        /// <summary>What the user does on the screens that wait for the user, whatever the route.</summary>
        private static Dictionary<string, Action<RouteWalker>> UserActions() => new Dictionary<string, Action<RouteWalker>>
        {
            ["UsCheckPowerSupplyViewModel"] = w => w.Press("DefaultNextButtonCommand"),
            ["UsSearchFullPrinterSuccessViewModel"] = w => w.Press("NextButtonCommand"),
            ["ConnectionCheckForNWPrinterSuccessViewModel"] = w => w.Press("DefaultNextButtonCommand"),
            ["CheckCLSInductionViewModel"] = w => w.Press("ConnectCommand"),
            ["CLSConnectionSuccessViewModel"] = w => w.Press("DefaultNextButtonCommand"),
            ["OpenPrinterAndScannerViewModel"] = w => w.Press("DefaultNextButtonCommand"),
            ["HeadAlignmentGuideViewModel"] = w => w.Press("DefaultNextButtonCommand"),
            ["UsFinishSetupViewModel"] = w => w.Press("NextButtonCommand"),
        };

        /// <summary>
        /// Starts the wizard (x86/x64, normal mode) over the devices, with the catalogues (the setup helper in the common
        /// one, the driver in the models'), the applications and the SmartGS contents on the content server, and walks
        /// the route from its first screen; gives the screens walked and what they showed, "Close", then the RESULT the
        /// close hands back.
        /// </summary>
        private static List<string> WalkFromTheFirstScreen(string devices, Action<Dictionary<string, Action<RouteWalker>>> routeActions,
            bool isAdmin = true, string clsDeviceId = "", Action<RouteWalker> atTheEnd = null)
        {
            using (var server = new ContentServer())
            using (var walker = RouteWalker.StartWizard(Session(isAdmin) + devices, user: isAdmin ? "ADMIN" : "STANDARD", helperWithAdmAuth: null, clsDeviceId: clsDeviceId))
            {
                // A standard user gives no administrator's rights (runas asks for none here): no helper is listed to run with them.
                server.PutCatalogue(GroupCStartTests.CommonCatalogue, "Windows10", isAdmin ? new[] { GroupCStartTests.SetupHelper } : Array.Empty<(string, (string, string)[])>());
                server.PutCatalogue(GroupCDriverTests.ModelCatalogue("TS100"), "Windows10", GroupCDriverTests.Driver);
                server.PutCatalogue(GroupCDriverTests.ModelCatalogue("TS200"), "Windows10", GroupCDriverTests.Driver);
                server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", SmartGSRouteTests.Contents), ("strings/en.xml", SmartGSRouteTests.Strings));
                var actions = UserActions();
                routeActions?.Invoke(actions);
                var walked = walker.WalkRoute("UsCommonProductsDLViewModel", actions);
                atTheEnd?.Invoke(walker);
                walked.Add("UStoCP:" + walker.HandBack());
                return walked;
            }
        }

        private static string[] Route(params object[] parts) => parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();

        /// <summary>
        /// Download and driver install: a printer on the PC's Wi-Fi LAN, found by the full search and chosen in its
        /// list (it answers before another printer there), is connected by Wi-Fi; its products are downloaded, the
        /// driver installed (the date of the install kept for the printer's serial), the printer searched and its queue made.
        /// </summary>
        [Fact]
        public void PrinterOnTheWifiLan_DownloadsItsProducts_InstallsTheDriver_SearchesThePrinter_MakesTheQueue()
        {
            string installDate = null;
            var walked = WalkFromTheFirstScreen(Pc + Printer("WR000031", "ip=127.0.0.2\nconnection=wireless\n") + Printer("WR000036", "ip=127.0.0.3\nconnection=wireless\n"),
                actions => actions["UsPrinterInfoDLViewModel"] = w => w.Press("ConnectByWirelessCommand"),
                atTheEnd: w => new CnwwapiWrapper().CnwwapiGetRegValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM,
                    new AppDictionaries().RegistrySubKeyDictionary_64[RegistrySubKey.INSTALLED_DEVICE_SERIAL] + @"\MFP\TS100\WR000031", "DATE", out installDate));

            Assert.Equal(Route(Start, FullSearch, ListedPrinter, "Popup:WirelessConfirmConnectMethodPopup", NetworkCheck, DriverInstall, SearchAndQueue, Finish), walked);
            Assert.Matches(@"^\d{4}-\d\d-\d\d_\d\d:\d\d:\d\d$", installDate);
        }

        /// <summary>
        /// Wired: no printer found, the user chooses the wired LAN; its manual says to connect the cable (the printer
        /// appears on the LAN), the wired search finds it.
        /// </summary>
        [Fact]
        public void Wired_ChosenWhenNoPrinterIsFound_TheManualThenTheWiredSearch_ToTheFinish()
        {
            var wiredPrinter = Printer("WR000032", "ip=127.0.0.2\nconnection=wired\n");
            var walked = WalkFromTheFirstScreen(WiredPc, actions =>
            {
                actions["SelectIFForCommonProductsViewModel"] = w => w.Press("SelectWiredIfInnerCommand");
                actions["WebTRLWiredViewModel"] = w =>
                {
                    w.WaitUntilShown();
                    w.SetDevices(Session(true) + WiredPc + wiredPrinter);
                    w.Press("DefaultNextButtonCommand");
                };
                actions["UsSearchWiredPrinterSuccessViewModel"] = w => w.Press("NextButtonCommand");
            });

            Assert.Equal(Route(Start, FullSearch, "SelectIFForCommonProductsViewModel", "WebTRLWiredViewModel", "SearchWiredPrinterViewModel",
                "UsSearchWiredPrinterSuccessViewModel", NetworkCheck, DriverInstall, SearchAndQueue, Finish), walked);
        }

        /// <summary>USB: the printer plugged in is listed by the full search and connected by USB; no search after the install.</summary>
        [Fact]
        public void Usb_ThePluggedInPrinterListed_CheckedOnUsb_InstalledWithoutASearch()
        {
            var walked = WalkFromTheFirstScreen(Pc + Printer("WR000033", "port=USB001\nusbvid=1193\nusbpid=4096\n"),
                actions => actions["UsPrinterInfoDLViewModel"] = w => w.Press("ConnectByUSBCommand"));

            Assert.Equal(Route(Start, FullSearch, ListedPrinter, "Popup:USBConfirmConnectMethodPopup", "UsConnectionCheckForUSBPrinterViewModel",
                "DetectUSBDeviceViewModel", DriverInstall, "UsQueueCreatingViewModel", Finish), walked);
        }

        /// <summary>
        /// IP address: the full search finds no printer; the user searches by the address of the printer (which
        /// answers only to it: it is added to the devices when the address is entered).
        /// </summary>
        [Fact]
        public void IPAddress_SearchedByTheAddressEntered_ThenDownloadedAndInstalled()
        {
            var walked = WalkFromTheFirstScreen(Pc, actions =>
            {
                actions["SelectIFForCommonProductsViewModel"] = w => w.Press("IPSearchButtonCommand");
                actions["InputIPAddressViewModel"] = w =>
                {
                    w.WaitUntilShown();
                    w.SetDevices(Session(true) + Pc + Printer("WR000034", "ip=127.0.0.2\nconnection=wireless\n"));
                    ((InputIPAddressViewModel)w.Current).IPAddress = "127.0.0.2";
                    w.Press("DefaultNextButtonCommand");
                };
                actions["SearchPrinterWithIPAddressSuccessViewModel"] = w => w.Press("DefaultNextButtonCommand");
            });

            Assert.Equal(Route(Start, FullSearch, "SelectIFForCommonProductsViewModel", "InputIPAddressViewModel", "UsSearchPrinterWithIPAddressViewModel",
                "SearchPrinterWithIPAddressSuccessViewModel", DriverInstall, SearchAndQueue, Finish), walked);
        }

        /// <summary>
        /// Wireless setup: the full search finds a new printer in cableless setup mode, offered in the popup; the PC
        /// connects to it (the printer answers at its address from then on) and sends it the home network, finds it
        /// there and goes on to the driver.
        /// </summary>
        [Fact]
        public void WirelessSetup_ANewPrinterInCablelessSetupMode_FoundByTheSearch_GetsTheHomeNetwork()
        {
            var walked = WalkFromTheFirstScreen(Pc + ClsAp + ClsPrinter(false), actions =>
                actions["UsSearchFullPrinterViewModel"] = w =>
                {
                    w.WaitUntilShown();
                    w.SetDevices(Session(true) + Pc + ClsAp + ClsPrinter(true));
                    w.Press("ConnectCommand");
                });

            Assert.Equal(Route(Start, FullSearch, "Popup:CLSConfirmConnectPopup", "UsPrinterInfoDLAfterCLSInductionViewModel", "CLSConnectionViewModel",
                ClsSettings, DriverInstall, SearchAndQueue, Finish), walked);
        }

        /// <summary>
        /// Cableless: the companion app names the printer it found in cableless setup mode; the wizard finds it,
        /// the user connects, and the printer gets the home network with the key of the PC's profile.
        /// </summary>
        [Fact]
        public void Cableless_ThePrinterTheCompanionAppNamed_GetsTheHomeNetworkWithTheProfilesKey()
        {
            ICnwidssSetupInfraInfo sent = null;
            var walked = WalkFromTheFirstScreen(Pc + ClsAp + ClsPrinter(true), null, clsDeviceId: "TS200",
                atTheEnd: w => Assert.Equal(CnwidssError.Cnwidss_E_OK, new CnwidssWrapper().GetInfo("127.0.0.2", "001122334477", 1, out sent)));

            Assert.Equal(Route(Start, "CheckCLSInductionViewModel", "Popup:DetectedCLSInduction", "CLSConnectionViewModel", ClsSettings,
                DriverInstall, SearchAndQueue, Finish), walked);
            Assert.Equal(("HomeAP", "secret123"), (sent.Dot11InfraSsid, sent.Dot11InfraWpaPasskey));
        }

        /// <summary>
        /// Cableless setup failing (the printer does not answer): the manual leads the user to put the printer on the
        /// Wi-Fi (it appears on the LAN), and the search for it finds it there.
        /// </summary>
        [Fact]
        public void CablelessFailing_TheManualThenTheSearchForThePrinter_ToTheFinish()
        {
            var walked = WalkFromTheFirstScreen(Pc + ClsAp + ClsPrinter(false), actions =>
            {
                actions["CLSFailViewModel"] = w => w.Press("DefaultNextButtonCommand");
                actions["WebTRLManualViewModel"] = w =>
                {
                    w.WaitUntilShown();
                    w.SetDevices(Session(true) + Pc + ClsPrinter(true));
                    w.Press("DefaultNextButtonCommand");
                };
                actions["SearchTargetWirelessPrinterSuccessViewModel"] = w => w.Press("DefaultNextButtonCommand");
            }, clsDeviceId: "TS200");

            Assert.Equal(Route(Start, "CheckCLSInductionViewModel", "Popup:DetectedCLSInduction", "CLSConnectionViewModel", "CLSFailViewModel", "WebTRLManualViewModel",
                "SearchTargetWirelessPrinterViewModel", "SearchTargetWirelessPrinterSuccessViewModel", DriverInstall, SearchAndQueue, Finish), walked);
        }

        /// <summary>
        /// Standard user: the setup goes on without the helper's administrator rights (told in a message box); the
        /// key of the PC's network is not readable, so its password is asked for; the settings go through the
        /// screens for a standard user, and the user adds the printer in the system's printers page.
        /// </summary>
        [Fact]
        public void StandardUser_CablelessWithThePasswordGiven_AddsThePrinterInTheSystemsPage()
        {
            var walked = WalkFromTheFirstScreen(Pc + ClsAp + ClsPrinter(true), actions =>
                actions["UsCLSConnectionViewModel"] = w =>
                {
                    var connection = (UsCLSConnectionViewModel)w.Current;
                    Assert.True(SpinWait.SpinUntil(() => w.Shown.Contains(USetupPopupType.InputPasswordWithoutSelectSsid), 20000));
                    Assert.Equal("HomeAP", connection.SSIDString);
                    connection.ApPassword = "short";
                    connection.InputPasswordWithoutSelectSsidNextButtonCommand.Execute(null);
                    Assert.Equal(SelectSsidErrorState.Security, connection.ErrorState);
                    connection.ApPassword = "secret123";
                    w.Press("InputPasswordWithoutSelectSsidNextButtonCommand");
                }, isAdmin: false, clsDeviceId: "TS200");

            Assert.Equal(Route("UsCommonProductsDLViewModel", "LaunchSetupHelperViewModel", "MessageBox:ContinueWithoutAdminAuth", "UsCheckLocationServiceViewModel",
                "CheckCLSInductionViewModel", "Popup:DetectedCLSInduction", "UsCLSConnectionViewModel", "Popup:InputPasswordWithoutSelectSsid",
                "CLSSendSettingsForNonAdminUserViewModel", "SearchPrinterAfterCLSForNonAdminUserViewModel", "CLSConnectionSuccessViewModel",
                "PrinterInfoDLAfterConnectViewModel", "GetDeviceCapabilityViewModel", "OpenPrinterAndScannerViewModel", Finish), walked);
        }

        /// <summary>
        /// SmartGS: a printer that offers SmartGS in its setup state gets its contents downloaded; the user follows
        /// its scenes while the driver installs; the printer still in its setup step is told, then done; the head
        /// alignment guide ends the setup.
        /// </summary>
        [Fact]
        public void SmartGS_FollowedWhileTheDriverInstalls_ThenTheSetupStepAndTheAlignmentGuide()
        {
            var devices = Pc + Printer("SG000035", "ip=127.0.0.2\nconnection=wireless\n", "processing_registration");
            var walked = WalkFromTheFirstScreen(devices, actions =>
            {
                actions["UsPrinterInfoDLViewModel"] = w => w.Press("ConnectByWirelessCommand");
                actions["UsSmartGSStarterViewModel"] = w => w.Press("DefaultNextButtonCommand");
                actions["UsSmartGSViewModel"] = w =>
                {
                    var smartGS = (UsSmartGSViewModel)w.Current;
                    Assert.True(SpinWait.SpinUntil(() => smartGS.ViewData != null, 10000));
                    smartGS.NextPositionButton.Command.Execute();
                    Assert.True(SpinWait.SpinUntil(() => w.UseCase<USetupDriverSetupUseCase>().DriverInstallProcessStep == DriverInstallProcessStep.StartDeviceListChangeDetector, 10000));
                    smartGS.NextPositionButton.Command.Execute();
                };
                actions["ArrivalErrorNotifyFirstViewModel"] = w =>
                {
                    w.WaitUntilShown();
                    w.SetDevices(Session(true) + Pc + Printer("SG000035", "ip=127.0.0.2\nconnection=wireless\n"));
                    w.Press("DefaultNextButtonCommand");
                };
            });

            Assert.Equal(Route(Start, FullSearch, ListedPrinter, "Popup:WirelessConfirmConnectMethodPopup", NetworkCheck, "UsUniqueProductsDLViewModel",
                "GetDeviceCapabilityViewModel", "SmartGSDownloadViewModel", "UsSmartGSStarterViewModel", "UsSmartGSViewModel", "GetDeviceStatusFirstViewModel",
                "ArrivalErrorNotifyFirstViewModel", "GetDeviceStatusForAutoRomUpdateViewModel", "HeadAlignmentGuideViewModel", "UsFinishSetupViewModel", "Close", "UStoCP:SUCCESS"), walked);
        }
    }
}
