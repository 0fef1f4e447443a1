using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-5-12" and "2-5u-3".
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class InductionLocationServiceRouteNavigator : RouteNavigatorBase
    {
    }
}
