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

        /// <summary>
        /// The helper launched without administrator rights (it is not among the downloads): an administrator is
        /// asked whether to cancel the setup (a standard user is told the setup goes on: WholeRouteTests).
        /// </summary>
        [Fact]
        public void LaunchSetupHelper_WithoutAdministratorRights_AsksAnAdministratorWhetherToCancel()
        {
            using (var walker = RouteWalker.StartWizard(helperWithAdmAuth: null))
            {
                Assert.Equal("Popup:ConfirmCancelSetup", walker.Show("LaunchSetupHelperViewModel"));
            }
        }
    }
}
