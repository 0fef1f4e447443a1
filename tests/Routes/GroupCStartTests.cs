using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The wizard's first screens (group C): the common products download from the content server, its cancel,
    /// the setup helper's launch and the companion application's install.
    /// </summary>
    public class GroupCStartTests
    {
        /// <summary>Where the common catalogue is (COMMON_LATEST_XML_URL's path).</summary>
        internal const string CommonCatalogue = "/rmds/ij/ijs/cd/commonapplist_1/msu/win/0/cd_comp.xml";

        [Fact]
        public void Start_DownloadsTheCommonProducts_LaunchesTheHelper_InstallsEsp_ThenChecksTheLocationService()
        {
            using (var server = new ContentServer())
            using (var walker = new RouteWalker())
            {
                server.Put(CommonCatalogue, "<Latest></Latest>");

                walker.Walk("UsCommonProductsDLViewModel", "LaunchSetupHelperViewModel");
                Assert.Equal(ViewProcessResult.Success, ActivityHistory.LastProcessAsClone.ProcessResult);

                // The helper is one of the common products (no application downloads for this system's catalogue).
                StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo("NSPH", walker.Folder));
                walker.Walk("LaunchSetupHelperViewModel", "UsEspInstallViewModel", "UsCheckLocationServiceViewModel");
            }
        }
    }
}
