using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-6"; SearchPrinterAfterCLSForNonAdminUserRouteNavigator ("2-7u-10") asks it for the next screen.
    /// </summary>
    public class SearchPrinterAfterCLSRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return ViewProcessResult.Success.Equals(LastProcess?.ProcessResult) ? "CLSConnectionSuccessViewModel" : "CLSFailViewModel";
        }
    }
}
