using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.Tests.Core;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The SmartGS group's screens (initial setup, SmartGS, arrival error notices, automatic firmware update, head
    /// alignment guide) walked as the window walks them, over a USB printer of the device stand-ins and the content
    /// server.
    /// </summary>
    public class SmartGSRouteTests
    {
        private const string Contents =
            "<Contents xmlns='http://www.vendor.example/ns/smartgs/common'>" +
            "<InkColor><InkName>BK</InkName><InkShowName>ink_bk</InkShowName><ImagePath>ink/bk.png</ImagePath></InkColor>" +
            "<Scenes><StatusName>processing_registration</StatusName>" +
            "<Scene><SceneName>s1</SceneName><Title>title1</Title><Button><Title>next</Title><ButtonActionType>NonActionButton</ButtonActionType><ButtonPositionType>Next</ButtonPositionType></Button></Scene>" +
            "<Scene><SceneName>s2</SceneName><Title>title2</Title><Button><Title>done</Title><ButtonActionType>SmartGsCancel</ButtonActionType><ButtonPositionType>Next</ButtonPositionType></Button></Scene>" +
            "</Scenes></Contents>";

        private const string Strings =
            "<Strings xmlns='http://www.vendor.example/ns/smartgs/string'><String id='ink_bk'>Black</String><String id='title1'>Registering</String></Strings>";

        /// <summary>A USB printer whose IVEC status gives its setup state (isu 1: its initial setup is to do).</summary>
        private static string UsbPrinter(string isu = "1", string supportCode = "1000", string mainStatus = "processing_registration") =>
            "[printer]\nname=Desk\nmodel=Model 300\nport=USB001\nusbvid=1193\nusbpid=4096\nserial=AB000003\n" +
            "deviceid=MFG:Vendor;MDL:Model 300;SOJ:CHMPu;CID:VENDOR_IJP;SER:AB000003;\n" +
            "ivec.GetStatus=<?xml version=\"1.0\" encoding=\"utf-8\"?><cmd xmlns:ivec=\"x\" xmlns:vcn=\"y\"><ivec:contents><ivec:operation>GetStatusResponse</ivec:operation>" +
            "<ivec:param_set servicetype=\"device\"><ivec:response>OK</ivec:response>" +
            (mainStatus == null ? string.Empty : "<vcn:printer_setup><vcn:main_status>" + mainStatus + "</vcn:main_status><vcn:sub_status><ivec:current_support_code>" + supportCode + "</ivec:current_support_code></vcn:sub_status></vcn:printer_setup>") +
            "</ivec:param_set><ivec:param_set servicetype=\"print\"><ivec:response>OK</ivec:response><vcn:pdr>9</vcn:pdr><vcn:isu>" + isu + "</vcn:isu>" +
            "<ivec:current_support_code>" + supportCode + "</ivec:current_support_code></ivec:param_set></ivec:contents></cmd>\n";

        /// <summary>
        /// Takes the USB printer as the target and keeps its USB detection for the setup's later steps, as the
        /// connection screens before this group do.
        /// </summary>
        private static void TargetUsbPrinter(RouteWalker walker)
        {
            var connection = walker.UseCase<USetupConnectionUseCase>();
            Assert.Equal(ViewProcessResult.Success, connection.SearchUsbPrinters());
            Assert.True(connection.SetTargetPrinterAsUsb());
            connection.SaveStorageUsbPrinterForStep3();
        }

        [Fact]
        public async Task InitialSetupViaUsb_DownloadsSmartGS_FollowsThePrintersScenes_ThenOffersTheSetup()
        {
            using (new WrappersDevices(UsbPrinter()))
            using (var server = new ContentServer())
            using (var walker = new RouteWalker())
            {
                server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                TargetUsbPrinter(walker);

                Assert.Equal("SmartGSViaUsbDownloadViewModel", await walker.StepAsync("GetDeviceStatusForInitialSetupViewModel"));
                Assert.Equal("SmartGSViaUsbStarterViewModel", await walker.StepAsync("SmartGSViaUsbDownloadViewModel"));
                Assert.Equal(ViewProcessResult.Success, ActivityHistory.LastProcessAsClone.ProcessResult);
                Assert.Equal("SmartGSViaUsbViewModel", await walker.StepAsync("SmartGSViaUsbStarterViewModel", vm => ((SmartGSStarterViewModel)vm).DefaultNextButtonCommand.Execute()));

                var navigated = walker.OpenAsync<SmartGSViaUsbViewModel>("SmartGSViaUsbViewModel");
                var smartGS = (SmartGSViaUsbViewModel)walker.Current;
                Assert.True(SpinWait.SpinUntil(() => smartGS.ViewData != null, 10000));
                Assert.Equal(("Registering", "Black", false), (smartGS.ViewData.Title, smartGS.FirstInkViewStr, smartGS.IsFifthInkViewElementVisible));
                smartGS.NextPositionButton.Command.Execute();
                Assert.Equal(("title2", "done"), (smartGS.ViewData.Title, smartGS.NextPositionButton.Title));
                smartGS.NextPositionButton.Command.Execute();
                await navigated;
                Assert.Equal("SmartGSViaUsbCompleteViewModel", await walker.NextAsync());

                Assert.Equal("UsConnectionCheckForUSBPrinterViewModel", await walker.StepAsync("SmartGSViaUsbCompleteViewModel", vm => ((SmartGSViaUsbCompleteViewModel)vm).UsbSetupCommand.Execute()));
            }
        }
    }
}
