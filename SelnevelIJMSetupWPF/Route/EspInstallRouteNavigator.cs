using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsEspInstallRouteNavigator ("1-4-8").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class EspInstallRouteNavigator : RouteNavigatorBase
    {
    }
}
