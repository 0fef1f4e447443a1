using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using Selnevel.Tests.Core;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The SmartGS group's screens (initial setup, SmartGS, arrival error notices, automatic firmware update, head
    /// alignment guide) walked as the window walks them, over a USB printer of the device stand-ins and the content
    /// server, from the group's first screen of a route to where the route leaves the group.
    /// </summary>
    public class SmartGSRouteTests
    {
        /// <summary>
        /// Both scenes sit under processing_registration, the main_status UsbPrinter reports while
        /// inSetup is true. s1's button only moves on, and s2's button ends SmartGS, so a walk
        /// takes exactly two presses.
        /// </summary>
        internal const string Contents =
            "<Contents xmlns='http://www.vendor.example/ns/smartgs/common'>" +
            "<InkColor><InkName>BK</InkName><InkShowName>ink_bk</InkShowName><ImagePath>ink/bk.png</ImagePath></InkColor>" +
            "<Scenes><StatusName>processing_registration</StatusName>" +
            "<Scene><SceneName>s1</SceneName><Title>title1</Title><Button><Title>next</Title><ButtonActionType>NonActionButton</ButtonActionType><ButtonPositionType>Next</ButtonPositionType></Button></Scene>" +
            "<Scene><SceneName>s2</SceneName><Title>title2</Title><Button><Title>done</Title><ButtonActionType>SmartGsCancel</ButtonActionType><ButtonPositionType>Next</ButtonPositionType></Button></Scene>" +
            "</Scenes></Contents>";

        /// <summary>
        /// Only ink_bk and title1 are given strings; the tests expect title2 to show untranslated.
        /// </summary>
        internal const string Strings =
            "<Strings xmlns='http://www.vendor.example/ns/smartgs/string'><String id='ink_bk'>Black</String><String id='title1'>Registering</String></Strings>";

        /// <summary>This PC on its home Wi-Fi, whose key it stores.</summary>
        internal const string HomeWifi =
            "[nic]\nindex=1\nname=wlan0\nmac=AABBCCDDEEFF\nip=127.0.0.5\nmask=255.0.0.0\ngateway=127.0.0.1\nwlan=1\nssid=HomeAP\nchannel=6\nauth=9\nenc=4\nsignal=80\n" +
            "[ap]\nssid=HomeAP\nbssid=001122AABBCC\nchannel=6\nsignal=80\nsecurity=wpa\npassword=secret123\nauth=9\nenc=4\nfrequency=2437000\n" +
            "[profile]\nname=HomeAP\nssid=HomeAP\nkey=secret123\nauth=9\nenc=4\nnic=1\n";

        /// <summary>The group's screens: a walk goes on while it is on one of them.</summary>
        private static readonly string[] GroupScreens =
        {
            "GetDeviceStatusForInitialSetupViewModel", "SmartGSViaUsbDownloadViewModel", "SmartGSViaUsbStarterViewModel", "SmartGSViaUsbViewModel",
            "SmartGSViaUsbCompleteViewModel", "GetDeviceCapabilityViewModel", "SmartGSDownloadViewModel", "SmartGSViewModel", "SmartGSStarterViewModel",
            "UsSmartGSViewModel", "UsSmartGSStarterViewModel", "GetDeviceStatusFirstViewModel", "ArrivalErrorNotifyFirstViewModel",
            "ArrivalErrorNotifySecondViewModel", "GetDeviceStatusAfterSecondCheckOffViewModel", "GetDeviceStatusAfterSecondCheckOnViewModel",
            "GetDeviceStatusForAutoRomUpdateViewModel", "AutoRomUpdateNotSetViewModel", "AutoRomUpdateSetEnableViewModel",
            "AutoRomUpdateSetDisableViewModel", "HeadAlignmentGuideViewModel",
        };

        /// <summary>The printer's answer to an IVEC operation: the device service's values, and the print service's.</summary>
        internal static string Ivec(string operation, string device = "", string print = null) =>
            "ivec." + operation + "=<?xml version=\"1.0\" encoding=\"utf-8\"?><cmd xmlns:ivec=\"x\" xmlns:vcn=\"y\"><ivec:contents><ivec:operation>" + operation +
            "Response</ivec:operation><ivec:param_set servicetype=\"device\"><ivec:response>OK</ivec:response>" + device + "</ivec:param_set>" +
            (print == null ? string.Empty : "<ivec:param_set servicetype=\"print\"><ivec:response>OK</ivec:response>" + print + "</ivec:param_set>") +
            "</ivec:contents></cmd>\n";

        /// <summary>
        /// A USB printer: isu 1 while its initial setup is to do, the support code of its error (or setup step),
        /// whether it reports the setup state SmartGS follows, whether it offers SmartGS, its automatic firmware
        /// update setting, its processing in that state.
        /// </summary>
        private static string UsbPrinter(string isu = "1", string supportCode = "1000", bool inSetup = true, bool offersSmartGS = true, string romUpdate = "not_set", string processing = "") =>
            "[printer]\nname=Desk\nmodel=Model 300\nport=USB001\nusbvid=1193\nusbpid=4096\nserial=AB000003\n" +
            "deviceid=MFG:Vendor;MDL:Model 300;SOJ:CHMPu;CID:VENDOR_IJP;SER:AB000003;\n" +
            Ivec("GetStatus", inSetup ? "<vcn:printer_setup><vcn:main_status>processing_registration</vcn:main_status><vcn:sub_status><ivec:current_support_code>"
                    + supportCode + "</ivec:current_support_code>" + processing + "</vcn:sub_status></vcn:printer_setup>" : string.Empty,
                "<vcn:pdr>9</vcn:pdr><vcn:isu>" + isu + "</vcn:isu><ivec:current_support_code>" + supportCode + "</ivec:current_support_code>") +
            Ivec("GetCapability", (offersSmartGS ? "<vcn:printer_setup>1</vcn:printer_setup>" : string.Empty) + "<vcn:auto_printer_rom_update>1</vcn:auto_printer_rom_update>") +
            Ivec("GetConfiguration", "<vcn:auto_printer_rom_update>" + romUpdate + "</vcn:auto_printer_rom_update>") +
            Ivec("StartJob", "<ivec:jobID>00000002</ivec:jobID>") + Ivec("SetConfiguration") + Ivec("EndJob");

        /// <summary>
        /// Takes the USB printer as the target and keeps its USB detection for the setup's later steps, as the
        /// connection screens before this group do.
        /// </summary>
        private static void TargetUsbPrinter(RouteWalker walker)
        {
            // Each call is asserted, so a printer that is not found fails the test here rather
            // than in a later screen.
            var connection = walker.UseCase<USetupConnectionUseCase>();
            Assert.Equal(ViewProcessResult.Success, connection.SearchUsbPrinters());
            Assert.True(connection.SetTargetPrinterAsUsb());
            connection.SaveStorageUsbPrinterForStep3();
        }

        /// <summary>The app model's settings: whether the user is an administrator.</summary>
        private sealed class Administrator : IAppModelSettings
        {
            public Administrator(bool isAdministrator)
            {
                this.LoginUserAccount = isAdministrator ? AccountType.AdminUser : AccountType.StandardUser;
            }

            public AccountType LoginUserAccount { get; }

            public uint AppAnalyzeSendTimeout => 0;

            public IntPtr ApplicationWindowHandle { get; set; }
        }

        /// <summary>The printer's answers change: the description file gives way to another.</summary>
        private static WrappersDevices Replace(WrappersDevices devices, string description)
        {
            devices.Dispose();
            return new WrappersDevices(description);
        }

        /// <summary>
        /// Only UsSmartGSViewModel and SmartGSViewModel are handled; any other view model fails the
        /// cast with InvalidCastException.
        /// </summary>
        private static ISmartGSViewData ViewData(IViewModelBase viewModel) => viewModel is UsSmartGSViewModel us ? us.ViewData : ((SmartGSViewModel)viewModel).ViewData;

        private static ISmartGSButtonData NextButton(IViewModelBase viewModel) => viewModel is UsSmartGSViewModel us ? us.NextPositionButton : ((SmartGSViewModel)viewModel).NextPositionButton;

        /// <summary>
        /// The SmartGS screen: it shows the printer's scene while its startup runs; its next button goes to the
        /// state's next scene, whose button ends SmartGS. Gives the next screen's name.
        /// </summary>
        private static async Task<string> FollowSmartGSAsync(RouteWalker walker, string viewModelName)
        {
            var navigated = walker.OpenAsync<IViewModelBase>(viewModelName);
            var smartGS = walker.Current;
            // The scene appears only after the screen's startup has run; the 10 second limit turns
            // a hang into a failed assertion.
            Assert.True(SpinWait.SpinUntil(() => ViewData(smartGS) != null, 10000));
            // The first press leaves s1 for s2. The second press hits s2's SmartGsCancel button,
            // which ends SmartGS and lets the screen navigate.
            NextButton(smartGS).Command.Execute();
            Assert.Equal("done", NextButton(smartGS).Title);
            NextButton(smartGS).Command.Execute();
            await navigated;
            return await walker.NextAsync();
        }

        /// <summary>
        /// Walks from the first screen while on the group's screens, doing on each what the actions say; gives the
        /// screens walked and the name of the screen the route leaves the group for.
        /// </summary>
        private static async Task<(List<string> Walked, string Next)> WalkAsync(RouteWalker walker, string first, Dictionary<string, Action<IViewModelBase>> userActions = null)
        {
            var walked = new List<string>();
            var name = first;
            // The walk ends on the first screen outside GroupScreens, or on null. That name is
            // returned as Next and is not added to Walked.
            while (name != null && GroupScreens.Contains(name))
            {
                walked.Add(name);
                Action<IViewModelBase> userAction = null;
                // A screen without an entry leaves userAction null, so StepAsync gets no action
                // for it.
                userActions?.TryGetValue(name, out userAction);
                // The Contains test catches SmartGSViewModel and UsSmartGSViewModel but not the
                // starter screens. SmartGSViaUsbViewModel lacks that substring, so it is named on
                // its own.
                name = name.Contains("SmartGSView") || name == "SmartGSViaUsbViewModel"
                    ? await FollowSmartGSAsync(walker, name)
                    : await walker.StepAsync(name, userAction);
            }

            return (walked, name);
        }

        [Fact]
        public async Task InitialSetupViaUsb_DownloadsSmartGS_FollowsThePrintersScenes_ThenOffersTheSetup()
        {
            // The description prefixes the printer with RouteWalker.Windows10; the OSV=W10 check
            // on the download request depends on that prefix.
            using (new WrappersDevices(RouteWalker.Windows10 + UsbPrinter()))
            using (var server = new ContentServer())
            using (var walker = new RouteWalker())
            {
                server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                TargetUsbPrinter(walker);

                Assert.Equal("SmartGSViaUsbDownloadViewModel", await walker.StepAsync("GetDeviceStatusForInitialSetupViewModel"));
                Assert.Equal("SmartGSViaUsbStarterViewModel", await walker.StepAsync("SmartGSViaUsbDownloadViewModel"));
                Assert.Equal(ViewProcessResult.Success, ActivityHistory.LastProcessAsClone.ProcessResult);
                Assert.Contains(server.Requests, request => request.StartsWith("/rd.cgi?") && request.Contains("&OSV=W10&"));
                Assert.Equal("SmartGSViaUsbViewModel", await walker.StepAsync("SmartGSViaUsbStarterViewModel", vm => ((SmartGSStarterViewModel)vm).DefaultNextButtonCommand.Execute()));

                // OpenAsync is held rather than awaited because it completes only once the screen
                // navigates away, and the screen has to be driven while it is open.
                var navigated = walker.OpenAsync<SmartGSViaUsbViewModel>("SmartGSViaUsbViewModel");
                var smartGS = (SmartGSViaUsbViewModel)walker.Current;
                Assert.True(SpinWait.SpinUntil(() => smartGS.ViewData != null, 10000));
                // title1 resolves through Strings to "Registering" and ink_bk to "Black". Contents
                // lists one ink, so the fifth ink element stays hidden.
                Assert.Equal(("Registering", "Black", false), (smartGS.ViewData.Title, smartGS.FirstInkViewStr, smartGS.IsFifthInkViewElementVisible));
                smartGS.NextPositionButton.Command.Execute();
                // title2 has no entry in Strings, so the scene shows the name as it stands.
                Assert.Equal(("title2", "done"), (smartGS.ViewData.Title, smartGS.NextPositionButton.Title));
                smartGS.NextPositionButton.Command.Execute();
                await navigated;
                Assert.Equal("SmartGSViaUsbCompleteViewModel", await walker.NextAsync());

                Assert.Equal("UsConnectionCheckForUSBPrinterViewModel", await walker.StepAsync("SmartGSViaUsbCompleteViewModel", vm => ((SmartGSViaUsbCompleteViewModel)vm).UsbSetupCommand.Execute()));
                Assert.Equal(ConnectAllIF.Usb, walker.UseCase<USetupConnectionUseCase>().SelectedIF);
            }
        }

        [Fact]
        public async Task SmartGSScreen_LeftWhileItRuns_EndsSmartGSAndDoesNotGoOn()
        {
            using (new WrappersDevices(UsbPrinter()))
            using (var server = new ContentServer())
            using (var walker = new RouteWalker())
            {
                server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                TargetUsbPrinter(walker);
                // The download is run through the use case, so the SmartGS screen opens without
                // its download screen before it.
                Assert.Equal(ViewProcessResult.Success, walker.UseCase<MSetupInitialSetupUseCase>().ExecuteSmartGSDLProcess());

                var navigated = walker.OpenAsync<SmartGSViaUsbViewModel>("SmartGSViaUsbViewModel");
                Assert.True(SpinWait.SpinUntil(() => ((SmartGSViaUsbViewModel)walker.Current).ViewData != null, 10000));
                // Disposing the screen while SmartGS runs must still complete the navigation task.
                // The walker must not be asked for a next screen, and StartupProcess must be
                // logged as a success.
                walker.Current.Dispose();

                // The delay caps the wait at 10 seconds, so a navigation that never completes
                // fails instead of hanging.
                Assert.True(await Task.WhenAny(navigated, Task.Delay(10000)) == navigated);
                Assert.Equal(("StartupProcess", (object)ViewProcessResult.Success), (ActivityHistory.LastProcessAsClone.ProcessName, ActivityHistory.LastProcessAsClone.ProcessResult));
                Assert.False(walker.HasAskedForNext);
            }
        }

        /// <summary>
        /// The SmartGS screen ("3-4u-1") shows the processing overlay with the total and remaining the printer
        /// reports while it processes, or the connection error once the printer is taken out of the description;
        /// when the printer reports its state again, the scene.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task SmartGSScreen_ShowsThePrintersProcessingOrTheLostConnection_ThenTheScene(bool processesFirst)
        {
            // The printer reports 60 seconds in all and 45 remaining; the overlay must show
            // exactly these.
            const string Processing = "<vcn:processing_status><vcn:processing_total>60</vcn:processing_total>" +
                "<vcn:processing_remain>45</vcn:processing_remain><vcn:processing_unit>sec</vcn:processing_unit></vcn:processing_status>";
            // devices is kept outside a using so Replace can swap it; the finally disposes the
            // current instance.
            var devices = new WrappersDevices(UsbPrinter(processing: processesFirst ? Processing : string.Empty));
            try
            {
                using (var server = new ContentServer())
                using (var walker = new RouteWalker())
                {
                    server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                    TargetUsbPrinter(walker);
                    Assert.Equal(ViewProcessResult.Success, walker.UseCase<MSetupInitialSetupUseCase>().ExecuteSmartGSDLProcess());

                    var navigated = walker.OpenAsync<UsSmartGSViewModel>("UsSmartGSViewModel");
                    var smartGS = (UsSmartGSViewModel)walker.Current;
                    Assert.True(SpinWait.SpinUntil(() => smartGS.ViewData != null, 10000));
                    if (processesFirst)
                    {
                        Assert.Equal((true, false, 60, 45), (smartGS.IsProcessingStatus, smartGS.IsConnectionError, smartGS.ProcessingTotalTime, smartGS.ProcessingRemainTime));
                    }
                    else
                    {
                        // An empty description takes the printer away, so the screen must switch
                        // to the connection error and drop the processing overlay.
                        devices = Replace(devices, string.Empty);
                        Assert.True(SpinWait.SpinUntil(() => smartGS.IsConnectionError == true, 10000));
                        Assert.False(smartGS.IsProcessingStatus);
                    }

                    // This description has no processing status, so both flags fall back to false
                    // and the scene comes back.
                    devices = Replace(devices, UsbPrinter());
                    Assert.True(SpinWait.SpinUntil(() => smartGS.IsProcessingStatus == false && smartGS.IsConnectionError == false, 10000));
                    Assert.Equal("Registering", smartGS.ViewData.Title);
                    walker.Current.Dispose();
                    await navigated;
                }
            }
            finally
            {
                devices.Dispose();
            }
        }

        /// <summary>
        /// Without a SmartGS offer, the route leaves after the capability check. With an offer but
        /// no setup state, it leaves after the download. The setup helper's result chooses both the
        /// starter variant and where the route leaves for.
        /// </summary>
        [Theory]
        [InlineData(false, true, false, new[] { "GetDeviceCapabilityViewModel" }, "OpenPrinterAndScannerViewModel")]
        [InlineData(true, false, true, new[] { "GetDeviceCapabilityViewModel", "SmartGSDownloadViewModel" }, "UsDriverInstallViewModel")]
        [InlineData(true, true, false, new[] { "GetDeviceCapabilityViewModel", "SmartGSDownloadViewModel", "SmartGSStarterViewModel", "SmartGSViewModel" }, "OpenPrinterAndScannerViewModel")]
        [InlineData(true, true, true, new[] { "GetDeviceCapabilityViewModel", "SmartGSDownloadViewModel", "UsSmartGSStarterViewModel", "UsSmartGSViewModel" }, "UsDriverInstallViewModel")]
        public async Task SmartGSRoute_RunsSmartGSForAPrinterThatOffersItInItsSetupState(bool offersSmartGS, bool inSetup, bool isSetupHelperExecuted, string[] expectedWalk, string expectedNext)
        {
            using (new WrappersDevices(UsbPrinter(inSetup: inSetup, offersSmartGS: offersSmartGS)))
            using (var server = new ContentServer())
            using (var walker = new RouteWalker())
            {
                server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => isSetupHelperExecuted;
                TargetUsbPrinter(walker);

                var (walked, next) = await WalkAsync(walker, "GetDeviceCapabilityViewModel", new Dictionary<string, Action<IViewModelBase>>
                {
                    ["SmartGSStarterViewModel"] = vm => ((SmartGSStarterViewModel)vm).DefaultNextButtonCommand.Execute(),
                    ["UsSmartGSStarterViewModel"] = vm => ((SmartGSStarterViewModel)vm).DefaultNextButtonCommand.Execute(),
                });

                Assert.Equal(expectedWalk, walked);
                Assert.Equal(expectedNext, next);
            }
        }

        /// <summary>
        /// With isu 0 there is no initial setup to do. A wireless NIC without an SSID, a wired NIC
        /// only, and the home Wi-Fi searched by an administrator each lead to a different screen.
        /// </summary>
        [Theory]
        [InlineData("[nic]\nindex=1\nname=eth0\nip=127.0.0.6\nmask=255.0.0.0\n[nic]\nindex=2\nname=wlan0\nip=127.0.0.5\nmask=255.0.0.0\nwlan=1\n", false, "WCKeyCheckViewModel")]
        [InlineData("[nic]\nindex=1\nname=eth0\nip=127.0.0.6\nmask=255.0.0.0\n", false, "WebTRLManualWithSelectIFViewModel")]
        [InlineData(HomeWifi, true, "UsInductionLocationServiceWithoutDesktopViewModel")]
        public async Task WifiSetupChosenForAPrinterWithoutInitialSetupToDo_GoesTheWayThisPCsNetworkAllows(string pcNetwork, bool isSearchedByAnAdministrator, string expectedNext)
        {
            // AppModelSettings.Settings is static, so the finally clears it for the tests that
            // follow.
            AppModelSettings.Settings = new Administrator(isSearchedByAnAdministrator);
            try
            {
                using (new WrappersDevices(UsbPrinter(isu: "0") + pcNetwork))
                using (var walker = new RouteWalker())
                {
                    TargetUsbPrinter(walker);
                    var connection = walker.UseCase<USetupConnectionUseCase>();
                    if (isSearchedByAnAdministrator)
                    {
                        // Only the administrator case searches for printers and access points
                        // before the choice is made.
                        connection.SearchClsPrintersAndAps(new CancellationTokenSource());
                    }

                    Assert.Equal(expectedNext, await walker.StepAsync("GetDeviceStatusForInitialSetupViewModel", vm => ((GetDeviceStatusForInitialSetupViewModel)vm).WifiInfraSetupCommand.Execute()));
                    Assert.Equal(ConnectAllIF.BasicWifi, connection.SelectedIF);
                }
            }
            finally
            {
                AppModelSettings.Settings = null;
            }
        }

        [Fact]
        public async Task ArrivalErrorNotices_RepeatWhileThePrinterReportsAnError_UntilTheUserGoesOnRegardless()
        {
            var devices = new WrappersDevices(UsbPrinter(supportCode: "1000"));
            try
            {
                using (var walker = new RouteWalker())
                {
                    TargetUsbPrinter(walker);

                    Assert.Equal("ArrivalErrorNotifyFirstViewModel", await walker.StepAsync("GetDeviceStatusFirstViewModel"));
                    Assert.Equal("ArrivalErrorNotifySecondViewModel", await walker.StepAsync("ArrivalErrorNotifyFirstViewModel", vm =>
                    {
                        Assert.Equal("1000", ((ArrivalErrorNotifyFirstViewModel)vm).SupportCode);
                        // The description changes before Next is pressed, so the second notice
                        // must show the new code, 1001.
                        devices = Replace(devices, UsbPrinter(supportCode: "1001"));
                        ((ArrivalErrorNotifyFirstViewModel)vm).DefaultNextButtonCommand.Execute();
                    }));
                    // Moving from the first notice to the second shows the DetectSMode message
                    // once.
                    Assert.Equal(new object[] { MessageBoxType.DetectSMode }, walker.Shown);
                    Assert.Equal("GetDeviceStatusAfterSecondCheckOffViewModel", await walker.StepAsync("ArrivalErrorNotifySecondViewModel", vm =>
                    {
                        Assert.Equal("1001", ((ArrivalErrorNotifySecondViewModel)vm).SupportCode);
                        devices = Replace(devices, UsbPrinter(supportCode: "1002"));
                        ((ArrivalErrorNotifySecondViewModel)vm).DefaultNextButtonCommand.Execute();
                    }));
                    // The printer still reports an error (1002), so the check sends the user back
                    // to the second notice.
                    Assert.Equal("ArrivalErrorNotifySecondViewModel", await walker.StepAsync("GetDeviceStatusAfterSecondCheckOffViewModel"));
                    Assert.Equal("GetDeviceStatusAfterSecondCheckOnViewModel", await walker.StepAsync("ArrivalErrorNotifySecondViewModel", vm =>
                    {
                        ((ArrivalErrorNotifySecondViewModel)vm).IsSkipNotifyError = true;
                        ((ArrivalErrorNotifySecondViewModel)vm).DefaultNextButtonCommand.Execute();
                    }));
                    Assert.Equal("GetDeviceStatusForAutoRomUpdateViewModel", await walker.StepAsync("GetDeviceStatusAfterSecondCheckOnViewModel"));
                    Assert.Equal("UsFinishSetupViewModel", await walker.StepAsync("GetDeviceStatusForAutoRomUpdateViewModel"));
                }
            }
            finally
            {
                devices.Dispose();
            }
        }

        [Theory]
        [InlineData(true, "not_set", true, "SetEnableCommand", new[] { "GetDeviceStatusFirstViewModel", "ArrivalErrorNotifyFirstViewModel", "GetDeviceStatusForAutoRomUpdateViewModel", "AutoRomUpdateNotSetViewModel", "AutoRomUpdateSetEnableViewModel", "HeadAlignmentGuideViewModel" })]
        [InlineData(false, "not_set", false, "SetDisableCommand", new[] { "GetDeviceStatusFirstViewModel", "GetDeviceStatusForAutoRomUpdateViewModel", "AutoRomUpdateNotSetViewModel", "AutoRomUpdateSetDisableViewModel" })]
        [InlineData(false, "ON", true, null, new[] { "GetDeviceStatusFirstViewModel", "GetDeviceStatusForAutoRomUpdateViewModel", "HeadAlignmentGuideViewModel" })]
        public async Task AfterThePrintersSetup_AsksForTheFirmwareUpdateSettingStillToSet_AndGuidesTheAlignmentAfterSmartGS(
            bool hasErrorFirst, string romUpdate, bool hasSmartGSRun, string firmwareChoice, string[] expectedWalk)
        {
            // isu 1 routes through the first error notice. The notice's action swaps in isu 0 so
            // that the next check passes.
            var devices = new WrappersDevices(UsbPrinter(isu: hasErrorFirst ? "1" : "0", romUpdate: romUpdate));
            try
            {
                using (var server = new ContentServer())
                using (var walker = new RouteWalker())
                {
                    server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                    TargetUsbPrinter(walker);
                    var initialSetup = walker.UseCase<MSetupInitialSetupUseCase>();
                    Assert.True(initialSetup.IsSupportSmartGS());
                    if (hasSmartGSRun)
                    {
                        Assert.Equal(ViewProcessResult.Success, initialSetup.ExecuteSmartGSDLProcess());
                        // StartSmartGS runs on another task because it returns only after
                        // StopSmartGS. It is stopped only once IsSmartGSExecuted shows it has
                        // started.
                        var smartGS = Task.Run(() => initialSetup.StartSmartGS());
                        Assert.True(SpinWait.SpinUntil(() => initialSetup.IsSmartGSExecuted, 10000));
                        initialSetup.StopSmartGS();
                        Assert.Equal(ViewProcessResult.Success, await smartGS);
                    }

                    var (walked, next) = await WalkAsync(walker, "GetDeviceStatusFirstViewModel", new Dictionary<string, Action<IViewModelBase>>
                    {
                        ["ArrivalErrorNotifyFirstViewModel"] = vm =>
                        {
                            devices = Replace(devices, UsbPrinter(isu: "0", romUpdate: romUpdate));
                            ((ViewModelBase)vm).DefaultNextButtonCommand.Execute();
                        },
                        ["AutoRomUpdateNotSetViewModel"] = vm => ((CommandExecutor)vm.GetType().GetProperty(firmwareChoice).GetValue(vm)).Execute(),
                        ["HeadAlignmentGuideViewModel"] = vm => ((ViewModelBase)vm).DefaultNextButtonCommand.Execute(),
                    });

                    Assert.Equal(expectedWalk, walked);
                    Assert.Equal("UsFinishSetupViewModel", next);
                }
            }
            finally
            {
                devices.Dispose();
            }
        }
    }
}
