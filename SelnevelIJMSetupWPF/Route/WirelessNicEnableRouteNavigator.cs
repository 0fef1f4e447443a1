using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-1-2" (wrapped by UsWirelessNicEnableRouteNavigator, which routes by the same
    /// rule): the printer search.
    /// </summary>
    public class WirelessNicEnableRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "SearchFullPrinterViewModel";
        }
    }
}
