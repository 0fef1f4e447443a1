using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.App;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The connection screens of the location check, power supply, network adapter, printer searches, their results
    /// and failures, the choice of connection and the router check, walked as the window walks them.
    /// </summary>
    public class GroupAConnectionTests
    {
        /// <summary>This PC on the Wi-Fi network HomeAP, whose key is stored.</summary>
        private const string Pc = SmartGSRouteTests.HomeWifi;

        /// <summary>This PC on the wired LAN, its Wi-Fi adapter disabled in Windows.</summary>
        private const string WiredPc =
            "[nic]\nindex=1\nname=eth0\nmac=AABBCCDDEE00\nip=127.0.0.6\nmask=255.0.0.0\ngateway=127.0.0.1\n" +
            "[nic]\nindex=2\nname=wlan0\nmac=AABBCCDDEEFF\nwlan=1\nenabled=0\n";

        /// <summary>
        /// A printer on the Wi-Fi LAN. Its model and serial are this file's own: the printers met in a run are kept
        /// (USetupPrinter), and a printer of another test's would come with that test's detections.
        /// </summary>
        private const string WifiPrinter =
            "[printer]\nname=Office\nmodel=Model 110\nip=127.0.0.2\nmac=001122330110\nserial=AB011001\nconnection=wireless\ndeviceid=MFG:Vendor;MDL:Model 110;\n";

        /// <summary>A printer in cableless setup mode (not on the LAN): its access point names its model.</summary>
        private const string ClsPrinter =
            "[ap]\nssid=Selnevel_ij_setup_Model 500\nbssid=0011223344AA\nchannel=1\nsignal=60\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n" +
            "[printer]\nname=New\nmodel=Model 500\nmac=0011223344AA\nserial=CL054321\ndeviceid=MFG:Vendor;MDL:Model 500;\ncls.ssid=Selnevel_ij_setup_Model 500\n";

        /// <summary>
        /// A second printer in setup mode makes the full search find two, so the list is shown
        /// instead of the popup for one.
        /// </summary>
        private const string SecondClsPrinter =
            "[ap]\nssid=Selnevel_ij_setup_Model 600\nbssid=0011223344BB\nchannel=1\nsignal=50\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n" +
            "[printer]\nname=Other\nmodel=Model 600\nmac=0011223344BB\nserial=CL065432\ndeviceid=MFG:Vendor;MDL:Model 600;\ncls.ssid=Selnevel_ij_setup_Model 600\n";

        /// <summary>
        /// All screens of a walk share this use case, so a target or detections set here are what
        /// the screens then read.
        /// </summary>
        private static IUSetupConnectionUseCase Connection(Wizard wizard) => wizard.Walker.UseCase<USetupConnectionUseCase>();

        /// <summary>The user executes the named commands on the screen, in order.</summary>
        private static Action<IViewModelBase> Run(params string[] commandNames) =>
            viewModel => Array.ForEach(commandNames, name => Command(viewModel, name).Execute());

        /// <summary>The command a view model holds under the name.</summary>
        private static CommandExecutor Command(object viewModel, string name) =>
            (CommandExecutor)viewModel.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(viewModel);

        /// <summary>Finds the Wi-Fi printer and makes it the target, as a search screen before would have.</summary>
        private static void TargetWifiPrinter(Wizard wizard)
        {
            var connection = Connection(wizard);
            connection.SearchWifiLanPrinters(new CancellationTokenSource());
            // Single fails unless the search finds exactly one printer, so callers must describe
            // only the Wi-Fi printer on the LAN.
            connection.TargetPrinter = connection.DetectedAllPrinters.Single();
        }

        /// <summary>
        /// With location denied, a standard user without the helper's admin run and an admin with
        /// it get different location screens; with location allowed the route goes straight to the
        /// CLS targets check.
        /// </summary>
        [Theory]
        [InlineData("1", true, null, "InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel")]
        [InlineData("1", true, true, "InductionLocationServiceBeforeAllSearchViewModel")]
        [InlineData("0", false, null, "CheckCLSInductionViewModel")]
        public async Task LocationCheck_LeadsToTheLocationSetting_OrToTheClsTargetsCheck(string locationDenied, bool admin, bool? helperAsAdmin, string expected)
        {
            using (var wizard = new Wizard("[pc]\nlocationdenied=" + locationDenied + "\n", settings =>
            {
                settings.LoginUserAccount = admin ? AccountType.AdminUser : AccountType.StandardUser;
                // A CLS target is set so the route can reach the CLS targets check when location
                // is allowed.
                settings.CLSDeviceID = "Model 500";
                settings.CLSLast5OfSerial = "54321";
                AppSettings.CLSPrinterType = PrinterType.IJ;
            }, helperAsAdmin))
            {
                Assert.Equal(expected, await wizard.Walker.StepAsync("UsCheckLocationServiceViewModel"));
            }
        }

        /// <summary>
        /// An empty CLS device ID means no cableless target, so the route falls back to the power
        /// supply check.
        /// </summary>
        [Theory]
        [InlineData("", "UsCheckPowerSupplyViewModel")]
        [InlineData("Model 500", "CheckCLSInductionViewModel")]
        public async Task LocationSettingBeforeTheSearch_Next_LeadsOnByTheClsTarget(string clsDeviceId, string expected)
        {
            using (var wizard = new Wizard(string.Empty, settings =>
            {
                settings.CLSDeviceID = clsDeviceId;
                settings.CLSLast5OfSerial = "54321";
                AppSettings.CLSPrinterType = PrinterType.IJ;
            }))
            {
                var screen = await wizard.Walker.OpenAsync<InductionLocationServiceBeforeAllSearchViewModel>("InductionLocationServiceBeforeAllSearchViewModel");
                screen.DefaultNextButtonCommand.Execute();

                Assert.Equal(expected, await wizard.Walker.NextAsync());
            }
        }

        [Fact]
        public async Task PowerSupply_WithTheWifiAdapterDisabled_AsksToEnableIt_ThenSearches()
        {
            using (var wizard = new Wizard(WiredPc))
            {
                Assert.Equal("WirelessNicEnableViewModel", await wizard.Walker.StepAsync("UsCheckPowerSupplyViewModel", Run("DefaultNextButtonCommand")));
                // The adapter state the power supply screen found is recorded as its process
                // result.
                Assert.Equal(WifiNicState.FixedModeSetupIntroduction3_2, RouteNavigatorBase.LastProcess.ProcessResult);
                Assert.Equal("UsSearchFullPrinterViewModel", await wizard.Walker.StepAsync("WirelessNicEnableViewModel", Run("DefaultNextButtonCommand")));
            }
        }

        [Fact]
        public async Task FullSearch_FindingNoPrinter_LeadsToTheChoiceOfConnection()
        {
            using (var wizard = new Wizard(Pc))
            {
                Assert.Equal("SelectIFForCommonProductsViewModel", await wizard.Walker.StepAsync("UsSearchFullPrinterViewModel"));
                // The full search records its failure together with a second value, false here.
                Assert.Equal(new object[] { ViewProcessResult.Failure, false }, RouteNavigatorBase.LastProcess.ProcessResult);
            }
        }

        [Fact]
        public async Task FullSearch_LeftAsItStarts_EndsItsStartupCancelled()
        {
            using (var wizard = new Wizard(string.Empty))
            {
                // Created rather than opened, so the screen can be disposed in the middle of its
                // own startup.
                var screen = wizard.Walker.Factory.CreateViewModel("UsSearchFullPrinterViewModel");

                // The screen is left as the search empties the list of printers, before it looks for any.
                var connection = Connection(wizard);
                var collect = connection.ActionDetectedAllPrinters;
                // The wrapper disposes the screen first and then calls the handler it replaced, so
                // the search goes on with its screen already gone.
                connection.ActionDetectedAllPrinters = (sender, e) =>
                {
                    screen.Dispose();
                    collect(sender, e);
                };
                await screen.OnNavigatedAsync();

                var startup = ActivityHistory.LastProcessListAsClone.Single(p => p.ProcessName == "StartupProcess");
                // The first value of the startup result records the cancel.
                Assert.Equal(ViewProcessResult.Cancel, ((object[])startup.ProcessResult)[0]);

                // The searches the cancel left running (with no devices, at once done) end before the next test
                // changes the device file their native stand-ins read.
                await Task.Delay(1000);
            }
        }

        [Theory]
        [InlineData("OtherConnectIFInPopupCommand", "UsPrinterInfoDLAfterCLSInductionNoContinueViewModel")]
        public async Task FullSearch_FindingOnePrinterInClsMode_OffersItInThePopup(string answer, string expected)
        {
            using (var wizard = new Wizard(Pc + ClsPrinter))
            {
                // As the power supply screen before it, which looked at the PC's adapters.
                Connection(wizard).CheckNicState();
                var screen = await wizard.Walker.OpenAsync<UsSearchFullPrinterViewModel>("UsSearchFullPrinterViewModel");
                // Exactly one popup is shown, the confirmation for the one printer in setup mode.
                Assert.Equal(PopupType.CLSConfirmConnectPopup, Assert.Single(wizard.Walker.Shown));
                // The popup names the printer's model and the Wi-Fi network the PC is on.
                Assert.Equal(("Model 500", "HomeAP"), (screen.TargetClsPrinterName, screen.TargetSsidName));
                Command(screen, answer).Execute();

                Assert.Equal(expected, await wizard.Walker.NextAsync());
                Assert.True(Connection(wizard).TargetPrinter.IsDetectedAsClsPrinter);
            }
        }

        [Fact]
        public async Task FullSearchList_ChosenPrinterInClsMode_IsConfirmedInThePopup_ThenSetUpCableless()
        {
            using (var wizard = new Wizard(Pc + ClsPrinter + SecondClsPrinter))
            {
                Connection(wizard).CheckNicState();
                Assert.Equal("UsSearchFullPrinterSuccessViewModel", await wizard.Walker.StepAsync("UsSearchFullPrinterViewModel"));
                var list = await wizard.Walker.OpenAsync<UsSearchFullPrinterSuccessViewModel>("UsSearchFullPrinterSuccessViewModel");
                // Two printers in setup mode are listed rather than offered in the popup.
                Assert.Equal(2, list.ListedPrinters.Count);
                list.NextButtonCommand.Execute();
                Assert.Equal(PopupType.CLSConfirmConnectPopup, Assert.Single(wizard.Walker.Shown));
                Assert.Equal("HomeAP", list.TargetSsidName);
                list.ConnectCommand.Execute();

                Assert.Equal("UsPrinterInfoDLAfterCLSInductionViewModel", await wizard.Walker.NextAsync());
                // The target must be the very object chosen on the list, not an equal copy.
                Assert.Same(list.SelectedPrinter, Connection(wizard).TargetPrinter);
            }
        }

        /// <summary>
        /// A command on a screen leads to the screen its navigator names: another printer than those listed, the
        /// way on from a failed search, the connection chosen, another connection from the location setting.
        /// </summary>
        [Theory]
        [InlineData("", "UsSearchFullPrinterSuccessViewModel", "OtherPrinterCommand", "SelectIFForCommonProductsViewModel")]
        [InlineData("", "UsSearchWirelessPrinterSuccessViewModel", "OtherPrinterCommand", "UsSearchWirelessPrinterFailViewModel")]
        [InlineData("", "UsSearchWiredPrinterSuccessViewModel", "OtherPrinterCommand", "UsSearchWiredPrinterFailViewModel")]
        [InlineData("", "UsSearchWirelessPrinterFailViewModel", "DefaultNextButtonCommand", "WebTRLManualViewModel")]
        [InlineData("", "UsSearchWiredPrinterFailViewModel", "OtherConnectIFCommand", "SelectIFForCommonProductsViewModel")]
        [InlineData(Pc, "SelectIFForCommonProductsViewModel", "InnerGotoNextCommand", "UsConnectionCheckForUSBPrinterViewModel")]
        [InlineData(Pc, "SelectIFForCommonProductsViewModel", "SelectWifiIfInnerCommand", "WirelessRouterCheckViewModel")]
        [InlineData(WiredPc, "SelectIFForCommonProductsViewModel", "SelectWifiIfInnerCommand", "WebTRLManualWithBackButtonViewModel")]
        [InlineData("", "InductionLocationServiceViewModel", "OtherConnectIFCommand", "SelectIFForCommonProductsViewModel")]
        public async Task Command_LeadsToTheScreenItsNavigatorNames(string devices, string screen, string command, string expected)
        {
            using (var wizard = new Wizard(devices))
            {
                Assert.Equal(expected, await wizard.Walker.StepAsync(screen, Run(command)));
            }
        }

        [Fact]
        public async Task WifiSearch_FindsThePrinter_ChosenItGoesToTheConnectionCheck()
        {
            using (var wizard = new Wizard(Pc + WifiPrinter))
            {
                Assert.Equal("UsSearchWirelessPrinterSuccessViewModel", await wizard.Walker.StepAsync("SearchWirelessPrinterViewModel"));
                Assert.Equal("UsConnectionCheckForNWPrinterViewModel", await wizard.Walker.StepAsync("UsSearchWirelessPrinterSuccessViewModel", Run("NextButtonCommand")));
                // The serial ties the target to the Wi-Fi printer and not to any other printer met
                // in the run.
                Assert.Equal("AB011001", Connection(wizard).TargetPrinter.SerialNumberForView);
            }
        }

        /// <summary>A business inkjet printer on the Wi-Fi LAN is listed beside the inkjet; chosen, it leads to its master setup.</summary>
        [Fact]
        public async Task WifiSearch_FindsABusinessInkjet_ChosenItGoesToTheMasterSetup()
        {
            const string BusinessPrinter = "[printer]\nname=Business\nmodel=Model 120\nip=127.0.0.3\nmac=001122330120\nserial=AB012001\nconnection=wireless\ndevicetype=3\n";
            // Architecture and OS mode are set here, so the route does not rest on the defaults of
            // the settings.
            using (var wizard = new Wizard(Pc + WifiPrinter + BusinessPrinter, settings => (settings.CurrentArc, settings.CurrentOsMode) = (CpuArchitecture.X86X64, OsMode.Normal)))
            {
                // Model 120 is put on the supported device list, which the route to the master
                // setup reads.
                USetupAppModelConstants.EPSupportedDevIDList.Add("Model 120");
                Assert.Equal("UsSearchWirelessPrinterSuccessViewModel", await wizard.Walker.StepAsync("SearchWirelessPrinterViewModel"));
                var list = await wizard.Walker.OpenAsync<UsSearchWirelessPrinterSuccessViewModel>("UsSearchWirelessPrinterSuccessViewModel");
                // Two printers are listed, so the business printer is picked by its serial.
                list.SelectedPrinter = list.ListedPrinters.Single(p => p.SerialNumberForView == "AB012001");
                list.NextButtonCommand.Execute();

                Assert.Equal("EPMasterSetupDownloadViewModel", await wizard.Walker.NextAsync());
            }
        }

        [Fact]
        public async Task WiredSetup_FromTheChoiceToTheManual_AndBackToItWhenTheSearchFindsNothing()
        {
            using (var wizard = new Wizard(WiredPc))
            {
                Assert.Equal("WebTRLWiredViewModel", await wizard.Walker.StepAsync("SelectIFForCommonProductsViewModel", Run("SelectWiredIfInnerCommand")));
                // The wired PC describes no printer, so the search fails and its screen leads back
                // to the manual.
                Assert.Equal("UsSearchWiredPrinterFailViewModel", await wizard.Walker.StepAsync("SearchWiredPrinterViewModel"));
                Assert.Equal("WebTRLWiredViewModel", await wizard.Walker.StepAsync("UsSearchWiredPrinterFailViewModel", Run("NextButtonCommand")));
            }
        }

        [Fact]
        public async Task TargetSearch_FindsTheTargetAgain_ThenGoesOnToThePrinterInformation()
        {
            using (var wizard = new Wizard(Pc + WifiPrinter))
            {
                TargetWifiPrinter(wizard);
                Assert.Equal("SearchTargetWirelessPrinterSuccessViewModel", await wizard.Walker.StepAsync("SearchTargetWirelessPrinterViewModel"));
                Assert.Equal("PrinterInfoDLAfterConnectViewModel", await wizard.Walker.StepAsync("SearchTargetWirelessPrinterSuccessViewModel", Run("DefaultNextButtonCommand")));
            }
        }

        [Fact]
        public async Task TargetSearchOnTheWiredLan_NotFindingTheWifiPrinter_Fails()
        {
            using (var wizard = new Wizard(Pc + WifiPrinter))
            {
                TargetWifiPrinter(wizard);
                // The target was found on Wi-Fi; the wired search does not find it and records a
                // failure.
                Assert.Equal("UsSearchWiredPrinterFailViewModel", await wizard.Walker.StepAsync("SearchTargetWiredPrinterViewModel"));
                Assert.Equal(ViewProcessResult.Failure, RouteNavigatorBase.LastProcess.ProcessResult);
            }
        }

        [Theory]
        [InlineData(MessageBoxReturnType.OK, true)]
        [InlineData(MessageBoxReturnType.Cancel, false)]
        public async Task SearchFailure_LeavingTheConnectionMenu_EndsTheSetupOnOk(MessageBoxReturnType answer, bool expectedClosed)
        {
            using (var wizard = new Wizard(string.Empty))
            {
                // The walker answers the message box with this value, and only OK closes the
                // setup.
                wizard.Walker.Answer = answer;
                var screen = await wizard.Walker.OpenAsync<UsSearchWirelessPrinterFailViewModel>("UsSearchWirelessPrinterFailViewModel");
                screen.ShowMessageBoxCommand.Execute();

                Assert.Equal(MessageBoxType.LeaveConnectionMenu, Assert.Single(wizard.Walker.Shown));
                Assert.Equal(expectedClosed, wizard.Walker.IsClosed);
            }
        }

        [Theory]
        [InlineData("SelectWifiIfInnerCommand", "UsConnectionCheckForNWPrinterViewModel")]
        [InlineData("SelectWiredIfInnerCommand", "UsConnectionCheckForNWPrinterViewModel")]
        [InlineData("InnerGotoNextCommand", "UsConnectionCheckForUSBPrinterViewModel")]
        public async Task ChoiceOfConnectionForTheTarget_LeadsToItsConnectionCheck(string command, string expected)
        {
            using (var wizard = new Wizard(Pc + WifiPrinter))
            {
                TargetWifiPrinter(wizard);
                Assert.Equal(expected, await wizard.Walker.StepAsync("SelectIFForUniqueProductsViewModel", Run(command)));
            }
        }

        [Fact]
        public async Task ChoiceOfConnectionForATargetInClsMode_ConfirmsWifiInThePopup()
        {
            using (var wizard = new Wizard(Pc + ClsPrinter))
            {
                var connection = Connection(wizard);
                // The cableless search, rather than the Wi-Fi search, makes the printer in setup
                // mode the one detected.
                connection.SearchClsPrintersAndAps();
                connection.TargetPrinter = connection.DetectedAllPrinters.Single();
                var screen = await wizard.Walker.OpenAsync<SelectIFForUniqueProductsViewModel>("SelectIFForUniqueProductsViewModel");
                // Choosing the first interface of the list is what brings up the confirmation
                // popup here.
                screen.SupportIFList[0].Command.Execute(null);
                Assert.Equal(PopupType.CLSConfirmConnectPopup, Assert.Single(wizard.Walker.Shown));
                screen.ConnectCommand.Execute();

                Assert.Equal("UsCLSConnectionViewModel", await wizard.Walker.NextAsync());
            }
        }

        [Theory]
        [InlineData(false, "SelectInfraInnerCommand", "WirelessRouterCheckViewModel")]
        [InlineData(true, "SelectInfraInnerCommand", "UsConnectionCheckForNWPrinterViewModel")]
        public async Task ChoiceOfWifiWay_ThroughTheRouter_ChecksTheRouterUnlessThePrinterIsOnIt(bool targetOnWifi, string command, string expected)
        {
            using (var wizard = new Wizard(Pc + WifiPrinter))
            {
                // With no target the router is checked first; with the Wi-Fi printer as target the
                // route goes straight to its connection check.
                if (targetOnWifi)
                {
                    TargetWifiPrinter(wizard);
                }

                Assert.Equal(expected, await wizard.Walker.StepAsync("SelectIFForWirelessViewModel", Run(command)));
            }
        }

        [Theory]
        [InlineData(true, false, "DefaultNextButtonCommand", "UsInductionLocationServiceWithoutDesktopViewModel")]
        [InlineData(false, false, "DefaultNextButtonCommand", "WebTRLManualWithBackButtonViewModel")]
        [InlineData(false, false, "OtherConnectIFCommand", "SelectIFForCommonProductsViewModel")]
        [InlineData(false, true, "OtherConnectIFCommand", "SelectIFForUniqueProductsViewModel")]
        public async Task RouterCheck_ContinuesByHowCablelessSetupCanRun_OrLeadsToTheChoiceOfConnection(bool admin, bool target, string command, string expected)
        {
            // Only an admin gets the location screen without desktop; a standard user is led to
            // the wireless manual.
            using (var wizard = new Wizard(Pc + WifiPrinter, settings => settings.LoginUserAccount = admin ? AccountType.AdminUser : AccountType.StandardUser))
            {
                if (target)
                {
                    TargetWifiPrinter(wizard);
                }

                // The access points, as the full search before found them.
                Connection(wizard).SearchAllPrintersAndAps(new CancellationTokenSource());
                Assert.Equal(expected, await wizard.Walker.StepAsync("WirelessRouterCheckViewModel", Run(command)));
            }
        }

        [Theory]
        [InlineData("InductionLocationServiceViewModel", "0", "InnerNextLocationServiceOnCommand", "CLSConnectionViewModel")]
        [InlineData("UsInductionLocationServiceWithoutDesktopViewModel", "1", "InnerNextLocationServiceOffCommand", "UsCLSConnectionViewModel")]
        public async Task LocationSetting_Next_LeadsToTheCablelessSetupOfItsKind(string screen, string locationDenied, string expectedCommand, string expected)
        {
            using (var wizard = new Wizard("[pc]\nlocationdenied=" + locationDenied + "\n"))
            {
                var location = await wizard.Walker.OpenAsync<InductionLocationServiceViewModel>(screen);
                location.DefaultNextButtonCommand.Execute();

                Assert.Equal(expected, await wizard.Walker.NextAsync());
                // The recorded command tells which cableless setup follows: location allowed (0)
                // gives the On command, denied (1) the Off command.
                Assert.Equal(expectedCommand, RouteNavigatorBase.LastCommand.CommandName);
            }
        }

        /// <summary>
        /// Only an x86/x64 PC in normal mode, with the helper's admin run, leads to the unique
        /// products download; an empty architecture leads nowhere.
        /// </summary>
        [Theory]
        [InlineData(CpuArchitecture.X86X64, OsMode.Normal, null, "PrinterInfoDLAfterConnectViewModel")]
        [InlineData(CpuArchitecture.X86X64, OsMode.Normal, true, "UsUniqueProductsDLViewModel")]
        [InlineData(CpuArchitecture.X86X64, OsMode.Smode, true, "PrinterInfoDLAfterConnectViewModel")]
        [InlineData(CpuArchitecture.Arm64, OsMode.Normal, null, "PrinterInfoDLAfterConnectViewModel")]
        [InlineData(CpuArchitecture.Arm64, OsMode.Normal, true, "PrinterInfoDLAfterConnectViewModel")]
        [InlineData(CpuArchitecture.Arm64, OsMode.Smode, true, "PrinterInfoDLAfterConnectViewModel")]
        [InlineData(CpuArchitecture.Empty, OsMode.Normal, true, null)]
        public void Navigator_BranchesOnArchitectureOsModeAndTheHelpersAdminRun(CpuArchitecture arc, OsMode osMode, bool? helperAsAdmin, string expected)
        {
            using (var wizard = new Wizard(string.Empty, settings =>
            {
                settings.CurrentArc = arc;
                settings.CurrentOsMode = osMode;
            }, helperAsAdmin))
            {
                // The navigator is asked directly, with no screen walked, so only the settings and
                // the helper's result decide.
                Assert.Equal(expected, wizard.Walker.Factory.CreateRouteNavigator("SearchTargetWirelessPrinterSuccessViewModel").GetNextViewModelName());
            }
        }

        /// <summary>
        /// The wizard as the companion app starts it: its constants, its settings (changed by <paramref name="configure"/>),
        /// the device description and the route walker; the settings as they were are put back after.
        /// </summary>
        private sealed class Wizard : IDisposable
        {
            private readonly WrappersDevices devices;

            /// <summary>
            /// Field initializers run before the constructor body, so these hold the values from
            /// before the test for Dispose to put back.
            /// </summary>
            private readonly IUSetupAppModelConstants constants = USetupAppModelConstants.Constants;

            private readonly IAppModelSettings appModelSettings = AppModelSettings.Settings;

            private readonly PrinterType clsPrinterType = AppSettings.CLSPrinterType;

            public Wizard(string deviceDescription, Action<AppSettings> configure = null, bool? helperAsAdmin = null)
            {
                this.devices = new WrappersDevices(deviceDescription);
                this.Walker = new RouteWalker();
                var settings = new AppSettings(new List<USetupExeParam>());
                // The settings are changed before they are published, so no screen sees them half
                // set.
                configure?.Invoke(settings);
                USetupAppModelConstants.Constants = new AppConstants();
                AppModelSettings.Settings = settings;
                USetupViewModelSettings.Settings = settings;
                USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => helperAsAdmin;
            }

            public RouteWalker Walker { get; }

            public void Dispose()
            {
                // The walker is disposed first, while this test's constants and settings are still
                // in place.
                this.Walker.Dispose();
                USetupAppModelConstants.Constants = this.constants;
                AppModelSettings.Settings = this.appModelSettings;
                AppSettings.CLSPrinterType = this.clsPrinterType;
                this.devices.Dispose();
            }
        }
    }
}
