using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-20". The printer not found from the PC's network is looked
    /// for from the network it was set to.
    /// </summary>
    public class SearchPrinterAfterCLSViaSelectSsidRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return ViewProcessResult.Success.Equals(LastProcess?.ProcessResult) ? "CLSConnectionSuccessViewModel" : "CLSChangePCSsidViewModel";
        }
    }
}
