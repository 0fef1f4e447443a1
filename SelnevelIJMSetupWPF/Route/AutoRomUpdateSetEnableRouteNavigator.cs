using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsAutoRomUpdateSetEnableRouteNavigator ("3-5-8").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class AutoRomUpdateSetEnableRouteNavigator : RouteNavigatorBase
    {
    }
}
