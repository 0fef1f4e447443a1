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
        [InlineData(GroupCDriverTests.NetworkPrinter, "TS100", false, "Popup:WirelessConfirmConnectMethodPopup", "ConnectByWirelessCommand", "UsConnectionCheckForNWPrinterViewModel")]
        [InlineData(WiredPrinter, "TS100", false, "Popup:WiredConfirmConnectMethodPopup", "ConnectByWiredCommand", "UsConnectionCheckForNWPrinterViewModel")]
        [InlineData(GroupCDriverTests.UsbPrinter, "TS300", true, "Popup:USBConfirmConnectMethodPopup", "ConnectByUSBCommand", "UsConnectionCheckForUSBPrinterViewModel")]
        [InlineData(GroupCDriverTests.UsbPrinter, "TS300", true, "Popup:USBConfirmConnectMethodPopup", "OtherConnectIFCommand", "SelectIFForUniqueProductsViewModel")]
        public void PrinterInfoDL_AsksForTheConnectionThePrinterWasFoundBy(string devices, string model, bool isUsb, string popup, string command, string next)
        {
            using (var server = new ContentServer())
            using (var walker = new RouteWalker(devices))
            {
                server.Put(GroupCDriverTests.ModelCatalogue(model), "<Latest></Latest>");
                ChooseTarget(walker, isUsb);

                Assert.Equal(popup, walker.Show("UsPrinterInfoDLViewModel"));
                Assert.Equal(model, ((UsPrinterInfoDLViewModel)walker.Current).TargetPrinterName);
                Assert.Equal("Next", walker.Execute(command));
                Assert.Equal(next, walker.NextName);
            }
        }
    
        [Fact]
        public void UsbPrinterNotAnswering_LeadsToTheWait_WhichGoesOnOnceThePrinterIsPluggedIn()
        {
            using (var walker = new RouteWalker(GroupCDriverTests.UsbPrinter))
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
            using (var walker = new RouteWalker(GroupCDriverTests.NetworkPrinter))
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
            using (var walker = new RouteWalker(GroupCDriverTests.UsbPrinter))
            {
                var unsupported = Selnevel.IJ.MSetup.WPF.AppModel.Properties.AppModelConstants.Constants.UnsupportedDeviceIDList;
                unsupported.Add("TS300");
                try
                {
                    Assert.Equal("MessageBox:ConfirmConnectUsbPrinter", walker.Show("UsWaitConnectUSBViewModel"));
                    Assert.Equal("Close", walker.NextRequest());
                }
                finally
                {
                    unsupported.Remove("TS300");
                }
            }
        }
    }
}
