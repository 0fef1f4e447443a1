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
            using (var walker = new GroupCWalker())
            {
                server.Put(CommonCatalogue, "<Latest></Latest>");

                walker.Walk("UsCommonProductsDLViewModel", "LaunchSetupHelperViewModel");
                Assert.Equal(ViewProcessResult.Success, ActivityHistory.LastProcessAsClone.ProcessResult);

                // The helper is one of the common products (no application downloads for this system's catalogue).
                StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo("NSPH", walker.Folder));
                walker.Walk("LaunchSetupHelperViewModel", "UsEspInstallViewModel", "UsCheckLocationServiceViewModel");
            }
        }
    
        /// <summary>
        /// The helper launched without administrator rights (it is not among the downloads): an administrator is
        /// asked whether to cancel the setup; a standard user is told the setup goes on without them, and it goes
        /// on to the location service check.
        /// </summary>
        [Theory]
        [InlineData("ADMIN", "Popup:ConfirmCancelSetup", null)]
        [InlineData("STANDARD", "MessageBox:ContinueWithoutAdminAuth", "UsCheckLocationServiceViewModel")]
        public void LaunchSetupHelper_WithoutAdministratorRights_AsksOrTellsByTheAccount(string user, string request, string next)
        {
            using (var walker = new GroupCWalker(user: user, helperWithAdmAuth: null))
            {
                Assert.Equal(request, walker.Show("LaunchSetupHelperViewModel"));
                if (next != null)
                {
                    Assert.Equal("Next", walker.NextRequest());
                    Assert.Equal(next, walker.NextName);
                }
            }
        }

        /// <summary>
        /// The navigators' branches on the PC and the helper's rights: only a helper run with administrator rights
        /// on an x86/x64 PC in normal mode installs the companion application, and only it downloads the model's
        /// products right after the connection.
        /// </summary>
        [Theory]
        [InlineData("x86-x64", "NORMAL", true, "UsEspInstallViewModel", "UsUniqueProductsDLViewModel")]
        [InlineData("x86-x64", "NORMAL", false, "UsCheckLocationServiceViewModel", "PrinterInfoDLAfterConnectViewModel")]
        [InlineData("x86-x64", "SMODE", true, "UsCheckLocationServiceViewModel", "PrinterInfoDLAfterConnectViewModel")]
        [InlineData("ARM64", "NORMAL", true, "UsCheckLocationServiceViewModel", "PrinterInfoDLAfterConnectViewModel")]
        [InlineData("ARM64", "SMODE", false, "UsCheckLocationServiceViewModel", "PrinterInfoDLAfterConnectViewModel")]
        public void Navigators_BranchOnThePcAndTheHelpersRights(string arch, string mode, bool helperWithAdmAuth, string afterHelperLaunch, string afterConnection)
        {
            using (var walker = new GroupCWalker(arch: arch, mode: mode, helperWithAdmAuth: helperWithAdmAuth))
            {
                Assert.Equal(afterHelperLaunch, walker.Factory.CreateRouteNavigator("LaunchSetupHelperViewModel").GetNextViewModelName());
                Assert.Equal(afterConnection, walker.Factory.CreateRouteNavigator("SearchPrinterWithIPAddressSuccessViewModel").GetNextViewModelName());
            }
        }
    }
}
