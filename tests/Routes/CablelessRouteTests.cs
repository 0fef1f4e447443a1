using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The cableless setup routes through the screens of group B (2-1u-1, 2-7-x, 2-7u-x, 2-8-x), walked as the window
    /// walks them over the device stand-ins, from the first of these screens to where the route leaves them.
    /// </summary>
    public class CablelessRouteTests
    {
        private const string HomeAp = "[ap]\nssid=HomeAP\nbssid=001122AABBCC\nchannel=6\nsignal=80\nsecurity=wpa\npassword=secret123\nauth=9\nenc=4\nfrequency=2437000\n";

        private const string OfficeAp = "[ap]\nssid=OfficeAP\nbssid=001122DDEEFF\nchannel=11\nsignal=70\nsecurity=wpa\npassword=office123\nauth=9\nenc=4\nfrequency=2462000\n";

        private const string ClsAp = "[ap]\nssid=Selnevel_ij_12345_Model 100\nbssid=001122334455\nchannel=1\nsignal=60\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n";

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

        /// <summary>The wizard, started by the companion app for the printer it found in cableless setup mode.</summary>
        private static RouteWalker CreateWalker(bool isAdmin)
        {
            var walker = new RouteWalker(isAdmin);
            USetupViewModelSettings.Settings = new LaunchedForClsPrinter();
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => isAdmin;
            return walker;
        }

        /// <summary>
        /// The induction screen found the printer, this PC's network fit for cableless setup: the user connects. The
        /// model's information is not downloaded here, so the route goes on by its download ("2-5-6"), which leads to
        /// the cableless setup screen.
        /// </summary>
        private static async Task ConnectFromInductionAsync(RouteWalker walker)
        {
            var induction = await walker.OpenAsync<CheckCLSInductionViewModel>("CheckCLSInductionViewModel");
            Assert.Equal(new object[] { USetupPopupType.DetectedCLSInduction }, walker.Shown);
            induction.ConnectCommand.Execute(null);
            Assert.Equal("UsPrinterInfoDLAfterCLSInductionViewModel", await walker.NextAsync());
            walker.Shown.Clear();
        }

        private static ICnwidssSetupInfraInfo SentToPrinter()
        {
            Assert.Equal(CnwidssError.Cnwidss_E_OK, new CnwidssWrapper().GetInfo("127.0.0.2", "001122334455", 1, out ICnwidssSetupInfraInfo sent));
            return sent;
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
            var description = Devices(true, OfficeAp + ClsAp + HomeAp);
            using (var devices = new WrappersDevices(description))
            using (var walker = CreateWalker(true))
            {
                await ConnectFromInductionAsync(walker);

                var connection = await walker.OpenAsync<CLSConnectionViewModel>("CLSConnectionViewModel");
                Assert.Empty(walker.Shown);
                connection.SelectedAccessPoint = connection.DetectedAccessPoints[0];
                connection.SelectSSIDNextButtonCommand.Execute(null);
                Assert.Equal(new object[] { PopupType.InputPasswordPopup }, walker.Shown);
                connection.ApPassword = "office123";
                connection.InputPasswordNextButtonCommand.Execute(null);
                Assert.Equal("CLSSendSettingsViaSelectSsidViewModel", await walker.NextAsync());
                Assert.Equal("SearchPrinterAfterCLSViaSelectSsidViewModel", await walker.StepAsync("CLSSendSettingsViaSelectSsidViewModel"));
                var sent = SentToPrinter();
                Assert.Equal(("OfficeAP", "office123"), (sent.Dot11InfraSsid, sent.Dot11InfraWpaPasskey));

                // The printer on the other network does not answer from the PC's.
                devices.Change(Devices(true, OfficeAp + ClsAp + HomeAp, string.Empty), 1);
                Assert.Equal("CLSChangePCSsidViewModel", await walker.StepAsync("SearchPrinterAfterCLSViaSelectSsidViewModel"));

                var changePCSsid = await walker.OpenAsync<CLSChangePCSsidViewModel>("CLSChangePCSsidViewModel");
                Assert.Equal(PopupType.CheckChangePCSsidPopup, walker.Shown[walker.Shown.Count - 1]);
                changePCSsid.DefaultNextButtonCommand.Execute(null);
                Assert.Equal("CLSSearchPrinterAfterChangePCSsidViewModel", await walker.NextAsync());

                devices.Change(description, 2);
                var search = await walker.OpenAsync<CLSSearchPrinterAfterChangePCSsidViewModel>("CLSSearchPrinterAfterChangePCSsidViewModel");
                Assert.True(search.IsInternetEnabled);
                (choice == "ContinueCommand" ? search.ContinueCommand : search.ReturnToOriginalSsidCommand).Execute(null);
                Assert.Equal(next, await walker.NextAsync());
                Assert.Equal(last, await walker.StepAsync(next));
            }
        }

        /// <summary>
        /// No key on the printer: the user is told how to put it into cableless setup mode while it is looked for;
        /// the printer found, not known before, is confirmed by its name and taken as the target.
        /// </summary>
        [Fact]
        public async Task NoWCKey_ThePrinterFoundInTheBackground_IsConfirmedAndTakenAsTheTarget()
        {
            using (new WrappersDevices(Devices(true)))
            using (var walker = CreateWalker(true))
            {
                Assert.Equal("UsWebTRLCLSViewModel", await walker.StepAsync("WCKeyCheckViewModel", screen => ((WCKeyCheckViewModel)screen).InnerGotoWCNoCommand.Execute(null)));

                var search = await walker.OpenAsync<UsWebTRLCLSViewModel>("UsWebTRLCLSViewModel");
                Assert.Equal(new object[] { PopupType.CLSConfirmPrinterNamePopup }, walker.Shown);
                Assert.Equal(("Model 100", "HomeAP"), (search.TargetClsPrinterName, search.TargetSsidName));
                search.ConnectCommand.Execute(null);
                Assert.Equal("UsPrinterInfoDLAfterCLSInductionViewModel", await walker.NextAsync());
                Assert.Equal("SetTargetAndConnectCommand", ActivityHistory.LastCommandAsClone.CommandName);
            }
        }

        [Fact]
        public async Task AlternativeMethodWhileLookingForThePrinter_CancelsTheSearch_AndLeadsToTheManual()
        {
            using (new WrappersDevices(Devices(true, HomeAp)))
            using (var walker = CreateWalker(true))
            {
                // The user sees the screen searching (its startup runs with a cancel token of its own) before choosing.
                var startupToken = typeof(ViewModelBase).GetField("startupCancelTokenSource", BindingFlags.Static | BindingFlags.NonPublic);
                var before = startupToken.GetValue(null);
                var shown = walker.OpenAsync<UsWebTRLCLSViewModel>("UsWebTRLCLSViewModel");
                Assert.True(SpinWait.SpinUntil(() => startupToken.GetValue(null) != before, 20000));
                ((UsWebTRLCLSViewModel)walker.Current).AlternativeMethodCommand.Execute(null);
                Assert.Equal("WebTRLManualViewModel", await walker.NextAsync());
                await shown;
                Assert.Equal(ViewProcessResult.Cancel, ActivityHistory.LastProcessAsClone.ProcessResult);
            }
        }

        /// <summary>The view-model settings of a wizard started for the printer "Model 100" (serial ending 12345) in cableless setup mode.</summary>
        private sealed class LaunchedForClsPrinter : IUSetupViewModelSettings
        {
            public OsMode CurrentOsMode { get; set; } = OsMode.Normal;

            public CpuArchitecture CurrentArc { get; set; } = CpuArchitecture.X86X64;

            public USetupAccountType USetupLoginUserAccount => USetupAccountType.Standard;

            public string CLSDeviceID { get; set; } = "Model 100";

            public string CLSLast5OfSerial { get; set; } = "12345";

            public PrinterType CLSPrinterTypeForOtherLayer => PrinterType.IJ;

            public int WaitTimeForApPassCheck => 0;
        }
    }
}
