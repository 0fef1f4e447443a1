using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Services
{
    /// <summary>The online catalogue and the apps it lists, downloaded from the content server.</summary>
    public class OnlineProcessTests
    {
        private const string CatalogueUrl = "http://content.example/rmds/cd/cd_comp.xml";

        private static IOnlineProcessUseCase CreateUseCase(string downloadFolder)
        {
            var useCase = ServicesWiring.Create<IOnlineProcessUseCase>(typeof(OnlineProcessUseCase));
            useCase.Initialize(
                new MSetupXMLCheckHandler(new[] { "MD__" }, new[] { "AWI_" }, "EN", "Windows10"),
                new MSetupDLSrcDstMakeHandler(downloadFolder, "LATEST_XML", "SendDetails", "APP_XML", "APP_MODULE", "SmartGS",
                    CatalogueUrl, "http://content.example/rmds/cd/{0}/cd_comp.xml", "https://content.example/privacy/version.xml",
                    "https://redirect.example/rd.cgi?FNC=SGS&DEV={0}&OSV=W{1}&LNG={2}&SFV=1&RES={3}", "EN", "america"),
                new MSetupGetApplicationUniqueInfoHandler("USetupTests", null, null, null));
            return useCase;
        }

        [Fact]
        public void ExecuteLatestDLProcess_DownloadsTheCatalogueAndUnpacksTheAppsItListsFromTheContentServer()
        {
            using (var devices = new WrappersDevices(string.Empty))
            using (var server = new ContentServer())
            {
                server.PutCatalogue("/rmds/cd/cd_comp.xml", "Windows10", ("MD__", new[] { ("Setup.exe", "driver installer") }));
                server.Put("/privacy/version.xml", "<SendDetails><Version>3</Version></SendDetails>");
                // CommonReuseDLInfo is read through the type, so it outlives the use case. Its
                // fields are cleared so nothing an earlier test left reaches this run.
                var reuse = OnlineProcessUseCase.CommonReuseDLInfo;
                (reuse.LatestFullPath, reuse.LatestXMLInfo, reuse.AppDownloadList) = (null, null, null);

                var result = CreateUseCase(devices.Folder).ExecuteLatestDLProcess(LatestType.New);

                Assert.Equal(DownloadSetupResult.Success, result);
                var app = Assert.Single(StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().ListAllAsReadOnly());
                // The app's folder holds Setup.exe with the exact text the server served.
                Assert.Equal("driver installer", File.ReadAllText(Path.Combine(app.AppFileFullPath, "Setup.exe")));
            }
        }

        [Fact]
        public void ExecuteLatestDLProcess_WhenTheModelCatalogueIsMissing_FailsAndRecordsItsUrl()
        {
            using (var devices = new WrappersDevices(string.Empty))
            using (var server = new ContentServer())
            {
                var useCase = CreateUseCase(devices.Folder);
                // This USB printer's model has no catalogue on the server. With Difference, its
                // model catalogue is fetched from the {0} template.
                StorageFactory.GetSharedInstance<IPrinter>().Add(PrinterFactory.CreateUsbPrinter("Model 900", "AB000009", "USB009", "VENDOR_IJP"));

                Assert.Equal(DownloadSetupResult.Failure, useCase.ExecuteLatestDLProcess(LatestType.Difference));
                // The key is the full URL: the server's base, then the model name with its space
                // escaped as %20.
                Assert.Equal(server.Url + "/rmds/cd/Model%20900/cd_comp.xml", Assert.Single(useCase.LatestDlFailDictionary.Keys));
            }
        }
    }
}
