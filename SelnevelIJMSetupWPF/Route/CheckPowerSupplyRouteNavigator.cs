using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsCheckPowerSupplyRouteNavigator ("2-1-1").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CheckPowerSupplyRouteNavigator : RouteNavigatorBase
    {
    }
}
