using System.Linq;
using System.Net;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.InitialSetup;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Services
{
    /// <summary>SmartGS: its contents from the content server, then the scenes of the state the printer reports.</summary>
    public class InitialSetupTests
    {
        /// <summary>
        /// main_status matches the StatusName of the Scenes in Contents, and that match picks the
        /// scene checked at the end.
        /// </summary>
        private const string Status =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><cmd xmlns:ivec=\"x\" xmlns:vcn=\"y\"><ivec:contents><ivec:operation>GetStatusResponse</ivec:operation>"
            + "<ivec:param_set servicetype=\"device\"><ivec:response>OK</ivec:response><vcn:printer_setup><vcn:main_status>processing_registration</vcn:main_status>"
            + "<vcn:sub_status><ivec:current_support_code>1000</ivec:current_support_code></vcn:sub_status></vcn:printer_setup></ivec:param_set>"
            + "<ivec:param_set servicetype=\"print\"><ivec:response>OK</ivec:response><vcn:pdr>9</vcn:pdr></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// InkShowName and Title hold string ids. They resolve through Strings, so ink_bk becomes
        /// "Black" and title1 becomes "Registering".
        /// </summary>
        private const string Contents =
            "<Contents xmlns='http://www.vendor.example/ns/smartgs/common'>" +
            "<InkColor><InkName>BK</InkName><InkShowName>ink_bk</InkShowName><ImagePath>ink/bk.png</ImagePath></InkColor>" +
            "<Scenes><StatusName>processing_registration</StatusName><Scene><SceneName>s1</SceneName><Title>title1</Title></Scene></Scenes></Contents>";

        private const string Strings =
            "<Strings xmlns='http://www.vendor.example/ns/smartgs/string'><String id='ink_bk'>Black</String><String id='title1'>Registering</String></Strings>";

        [Fact]
        public void SmartGS_DownloadsAndReadsTheContents_ThenShowsTheScenesOfThePrintersState()
        {
            using (var devices = new WrappersDevices("[printer]\nname=Office\nmodel=Model 100\nip=127.0.0.2\nmac=001122334455\nserial=AB000001\n" +
                "deviceid=MFG:Vendor;MDL:Model 100;\nivec.GetStatus=" + Status + "\n"))
            using (var server = new ContentServer())
            {
                server.Files["/rd.cgi"] = ContentServer.Zip("SGS", ("contents.xml", Contents), ("strings/en.xml", Strings));
                var factory = ServicesWiring.CreateFactory();
                var connection = (IConnectionUseCase)factory.CreateUseCase(typeof(ConnectionUseCase));
                Assert.True(connection.SearchPrinterByIpAddress(IPAddress.Parse("127.0.0.2"), out var printer));
                StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
                var useCase = (IInitialSetupUseCase)factory.CreateUseCase(typeof(InitialSetupUseCase));
                // Only the SmartGS redirect URL, language and region are given; the catalogue URLs
                // stay null.
                useCase.Initialize(
                    new MSetupDLSrcDstMakeHandler(devices.Folder, "LATEST_XML", "SendDetails", "APP_XML", "APP_MODULE", "SmartGS", null, null, null,
                        "https://redirect.example/rd.cgi?FNC=SGS&DEV={0}&OSV=W{1}&LNG={2}&SFV=1&RES={3}", "EN", "america"),
                    new MSetupGetApplicationUniqueInfoHandler("USetupTests", null, null, null));

                Assert.Equal(DownloadSetupResult.Success, useCase.ExecuteSmartGSDLProcess("en"));
                // Contents is read into the shared storage once, and its ink names are already
                // resolved through Strings.
                var contents = Assert.Single(StorageFactory.GetSharedInstance<ISmartGSContentsXMLInfo>().ListAllAsReadOnly());
                Assert.Equal("Black", contents.InkColor.Single().InkShowName);

                Assert.True(useCase.IsDoSmartGS());
                Assert.True(useCase.StartSmartGS());
                // ScenesDataInfo is read after StopSmartGS and still holds the scene that was
                // shown.
                useCase.StopSmartGS();
                // The null-conditional reads make a missing scene fail the comparison instead of
                // throwing.
                Assert.Equal(("processing_registration", "Registering"), (useCase.ScenesDataInfo?.StatusName, useCase.ScenesDataInfo?.CurrentScene?.Title));
            }
        }
    }
}
