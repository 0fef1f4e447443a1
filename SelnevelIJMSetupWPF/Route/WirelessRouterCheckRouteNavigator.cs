using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsWirelessRouterCheckRouteNavigator ("2-5-14").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class WirelessRouterCheckRouteNavigator : RouteNavigatorBase
    {
    }
}
