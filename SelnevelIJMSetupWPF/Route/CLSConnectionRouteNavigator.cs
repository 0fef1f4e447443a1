using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-1" (CLSConnectionViewModel); wrapped by UsCLSConnectionRouteNavigator.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CLSConnectionRouteNavigator : RouteNavigatorBase
    {
    }
}
