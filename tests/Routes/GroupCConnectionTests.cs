using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The connection screens of group C: the model's information with the choice of the connection, the USB
    /// wait and check, the IP address search and the network check.
    /// </summary>
    public class GroupCConnectionTests
    {
        private const string WiredPrinter =
            "[printer]\nname=Office\nmodel=TS100\nip=127.0.0.2\nmac=001122334466\nserial=AB000002\nconnection=wired\ndeviceid=MFG:Vendor;MDL:TS100;\n";

        /// <summary>The printer chosen among those found (the search screens' groups): on USB, else at its address.</summary>
        private static void ChooseTarget(RouteWalker walker, bool isUsb)
        {
            var connection = walker.UseCase<USetupConnectionUseCase>();
            if (isUsb)
            {
                Assert.Equal(ViewProcessResult.Success, connection.SearchUsbPrinters());
                Assert.True(connection.SetTargetPrinterAsUsb());
            }
            else
            {
                connection.SetIPSearchInfo("127.0.0.2");
                Assert.Equal(ViewProcessResult.Success, connection.SearchTargetPrinterByIpAddress(connection.IPSearchInfo));
            }
        }

        /// <summary>
        /// After the model's information, the popup asks to connect the printer the way it was found; its button
        /// leads to that connection's check, or to the choice among the model's connections.
        /// </summary>
        [Theory]
        [InlineData(WiredPrinter, "TS100", false, "Popup:WiredConfirmConnectMethodPopup", "ConnectByWiredCommand", "UsConnectionCheckForNWPrinterViewModel")]
        [InlineData(GroupCDriverTests.UsbPrinter, "TS300", true, "Popup:USBConfirmConnectMethodPopup", "OtherConnectIFCommand", "SelectIFForUniqueProductsViewModel")]
        public void PrinterInfoDL_AsksForTheConnectionThePrinterWasFoundBy(string devices, string model, bool isUsb, string popup, string command, string next)
        {
            using (var server = new ContentServer())
            using (var walker = RouteWalker.StartWizard(devices))
            {
                server.Put(GroupCDriverTests.ModelCatalogue(model), "<Latest></Latest>");
                ChooseTarget(walker, isUsb);

                Assert.Equal(popup, walker.Show("UsPrinterInfoDLViewModel"));
                Assert.Equal(model, ((UsPrinterInfoDLViewModel)walker.Current).TargetPrinterName);
                Assert.Equal("Next", walker.Execute(command));
                Assert.Equal(command, Selnevel.IJ.Common.ViewModel.Base.RouteNavigatorBase.LastCommand.CommandName);
                Assert.Equal(next, walker.NextName);
            }
        }
    
        [Fact]
        public void UsbPrinterNotAnswering_LeadsToTheWait_WhichGoesOnOnceThePrinterIsPluggedIn()
        {
            using (var walker = RouteWalker.StartWizard(GroupCDriverTests.UsbPrinter))
            {
                ChooseTarget(walker, true);
                walker.SetDevices(string.Empty);

                walker.Walk("UsConnectionCheckForUSBPrinterViewModel", "UsWaitConnectUSBViewModel");
                walker.Start("UsWaitConnectUSBViewModel");
                walker.SetDevices(GroupCDriverTests.UsbPrinter);

                Assert.Equal("Next", walker.NextRequest());
                Assert.Equal("DetectUSBDeviceViewModel", walker.NextName);
            }
        }

        /// <summary>
        /// Instead of waiting, the user chooses another connection: among the model's when the printer is known,
        /// else among all.
        /// </summary>
        [Theory]
        [InlineData(true, "SelectIFForUniqueProductsViewModel")]
        [InlineData(false, "SelectIFForCommonProductsViewModel")]
        public void WaitConnectUSB_OtherConnection_ChoosesAmongTheModelsConnectionsWhenThePrinterIsKnown(bool isPrinterKnown, string next)
        {
            using (var walker = RouteWalker.StartWizard(GroupCDriverTests.NetworkPrinter))
            {
                if (isPrinterKnown)
                {
                    ChooseTarget(walker, false);
                }

                walker.Start("UsWaitConnectUSBViewModel");

                Assert.Equal("Next", walker.Execute("OtherConnectIFCommand"));
                Assert.Equal(next, walker.NextName);
            }
        }

        /// <summary>An unsupported printer plugged in is told in a message box; OK opens the page on it and ends the setup.</summary>
        [Fact]
        public void WaitConnectUSB_UnsupportedPrinter_ToldInAMessageBox_WhoseOKEndsTheSetup()
        {
            using (var walker = RouteWalker.StartWizard(GroupCDriverTests.UsbPrinter))
            {
                var unsupported = Selnevel.IJ.MSetup.WPF.AppModel.Properties.AppModelConstants.Constants.UnsupportedDeviceIDList;
                unsupported.Add("TS300");
                try
                {
                    Assert.Equal("MessageBox:ConfirmConnectUsbPrinter", walker.Show("UsWaitConnectUSBViewModel"));
                    Assert.Equal("Close", walker.NextRequest());
                    Assert.Equal("FAIL", walker.HandBack());
                }
                finally
                {
                    unsupported.Remove("TS300");
                }
            }
        }
    
        /// <summary>
        /// No printer or an unsupported one at the address entered: the popup tells so, and its Search again goes
        /// back to the address input.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.9", "Popup:ConnectionFailPopup")]
        [InlineData("127.0.0.2", "Popup:InputIPAddressPopup")]
        public void SearchWithIPAddress_NotFoundOrUnsupported_ShowsItsPopup_WhoseSearchAgainGoesBackToTheInput(string address, string popup)
        {
            using (var walker = RouteWalker.StartWizard(GroupCDriverTests.NetworkPrinter))
            {
                var unsupported = Selnevel.IJ.MSetup.WPF.AppModel.Properties.AppModelConstants.Constants.UnsupportedDeviceIDList;
                unsupported.Add("TS100");
                try
                {
                    walker.UseCase<USetupConnectionUseCase>().SetIPSearchInfo(address);

                    Assert.Equal(popup, walker.Show("UsSearchPrinterWithIPAddressViewModel"));
                    Assert.Equal("Next", walker.Execute("SearchAgainCommand"));
                    Assert.Equal("InputIPAddressViewModel", walker.NextName);
                }
                finally
                {
                    unsupported.Remove("TS100");
                }
            }
        }

        /// <summary>
        /// The network check: a printer that answers leads to the screen telling so and on to the download; one
        /// that does not shows the popup, whose Search again checks again.
        /// </summary>
        [Fact]
        public void NetworkCheck_SearchesAgainFromItsPopup_UntilThePrinterAnswers_ThenGoesOnToTheDownload()
        {
            using (var walker = RouteWalker.StartWizard(GroupCDriverTests.NetworkPrinter))
            {
                ChooseTarget(walker, false);
                walker.SetDevices(string.Empty);

                Assert.Equal("Popup:ConnectionFail", walker.Show("UsConnectionCheckForNWPrinterViewModel"));
                Assert.Null(walker.NextName);
                walker.SetDevices(GroupCDriverTests.NetworkPrinter);
                Assert.Equal("Next", walker.Execute("SearchAgainCommand"));
                Assert.Equal("ConnectionCheckForNWPrinterSuccessViewModel", walker.NextName);

                walker.Start("ConnectionCheckForNWPrinterSuccessViewModel");
                Assert.Equal("Next", walker.Execute("DefaultNextButtonCommand"));
                Assert.Equal("UsUniqueProductsDLViewModel", walker.NextName);
            }
        }

        /// <summary>
        /// The model's information before the cableless setup leads to it (the screen of the helper run with
        /// administrator rights, or the USetup one); without the cableless setup, to the choice of the connection.
        /// </summary>
        [Theory]
        [InlineData("UsPrinterInfoDLAfterCLSInductionViewModel", true, "CLSConnectionViewModel")]
        [InlineData("UsPrinterInfoDLAfterCLSInductionViewModel", false, "UsCLSConnectionViewModel")]
        [InlineData("UsPrinterInfoDLAfterCLSInductionNoContinueViewModel", true, "SelectIFForUniqueProductsViewModel")]
        public void PrinterInfoDLAfterCLSInduction_GoesOnByItself(string screen, bool helperWithAdmAuth, string next)
        {
            using (var server = new ContentServer())
            using (var walker = RouteWalker.StartWizard(GroupCDriverTests.UsbPrinter, helperWithAdmAuth: helperWithAdmAuth))
            {
                server.Put(GroupCDriverTests.ModelCatalogue("TS300"), "<Latest></Latest>");
                ChooseTarget(walker, true);

                walker.Walk(screen, next);
                Assert.Equal(ViewProcessResult.AutoGoNext, Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory.LastProcessListAsClone[0].ProcessResult);
            }
        }
    
        /// <summary>
        /// A printer found in cableless setup mode only: no popup; not plugged in by USB, the screen goes on by
        /// itself to the choice among the model's connections.
        /// </summary>
        [Fact]
        public void PrinterInfoDL_PrinterFoundInCablelessSetupModeOnly_GoesOnByItself()
        {
            const string ClsPrinter =
                "[nic]\nindex=1\nname=wlan0\nmac=AABBCCDDEEFF\nip=127.0.0.5\nmask=255.0.0.0\ngateway=127.0.0.1\nwlan=1\nssid=HomeAP\nchannel=6\nauth=9\nenc=4\nsignal=80\n" +
                "[ap]\nssid=Selnevel_ij_setup_TS500\nbssid=00112233AA55\nchannel=1\nsignal=60\nsecurity=none\nauth=4\nenc=0\nfrequency=2412000\n" +
                "[printer]\nname=Studio\nmodel=TS500\nip=127.0.0.3\nmac=0011223344AA\nserial=AB054321\nconnection=wireless\ndeviceid=MFG:Vendor;MDL:TS500;\ncls.ssid=Selnevel_ij_setup_TS500\n";
            using (var server = new ContentServer())
            using (var walker = RouteWalker.StartWizard(ClsPrinter))
            {
                server.Put(GroupCDriverTests.ModelCatalogue("TS500"), "<Latest></Latest>");
                var connection = walker.UseCase<USetupConnectionUseCase>();
                Assert.Equal(ViewProcessResult.Success, connection.SearchClsPrintersAndAps(new System.Threading.CancellationTokenSource()));
                connection.TargetPrinter = System.Linq.Enumerable.Single(connection.DetectedAllPrinters);

                walker.Walk("UsPrinterInfoDLViewModel", "SelectIFForUniqueProductsViewModel");
            }
        }
    }
}
