using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsAutoRomUpdateSetDisableRouteNavigator ("3-5-9").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class AutoRomUpdateSetDisableRouteNavigator : RouteNavigatorBase
    {
    }
}
