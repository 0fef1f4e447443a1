using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The wizard's first screens (group C): the setup helper's launch (the common products download, its cancel
    /// and the companion application's install are walked in GroupCDownloadTests and WholeRouteTests).
    /// </summary>
    public class GroupCStartTests
    {
        /// <summary>Where the common catalogue is (COMMON_LATEST_XML_URL's path).</summary>
        internal const string CommonCatalogue = "/rmds/ij/ijs/cd/commonapplist_1/msu/win/0/cd_comp.xml";

        /// <summary>The setup helper application (ID and module files; the helper run is the one beside the wizard).</summary>
        internal static readonly (string, (string, string)[]) SetupHelper = ("NSPH", new[] { ("SetupHelper.txt", "setup helper") });

        /// <summary>
        /// A PC on Windows 11, whose system the common catalogue's entry does not list (Windows10 only): the helper is
        /// not downloaded, so it is launched without administrator rights and an administrator is asked whether to
        /// cancel (a standard user is told the setup goes on: WholeRouteTests).
        /// </summary>
        [Fact]
        public void LaunchSetupHelper_NotDownloadedForThisSystem_AsksAnAdministratorWhetherToCancel()
        {
            using (var server = new ContentServer())
            using (var walker = RouteWalker.StartWizard(helperWithAdmAuth: null, os: "[os]\nversion=10.0\nbuild=22631\n"))
            {
                server.PutCatalogue(CommonCatalogue, "Windows10", SetupHelper);
                walker.Walk("UsCommonProductsDLViewModel", "LaunchSetupHelperViewModel");
                Assert.Empty(StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().ListAllAsReadOnly());

                Assert.Equal("Popup:ConfirmCancelSetup", walker.Show("LaunchSetupHelperViewModel"));
            }
        }
    }
}
