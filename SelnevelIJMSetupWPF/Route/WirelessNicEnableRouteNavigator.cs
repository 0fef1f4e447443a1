using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsWirelessNicEnableRouteNavigator ("2-1-2").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class WirelessNicEnableRouteNavigator : RouteNavigatorBase
    {
    }
}
