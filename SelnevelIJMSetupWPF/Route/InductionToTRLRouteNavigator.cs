using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsInductionToTRLRouteNavigatorBase ("2-4-1", "2-4-2"), which asks it for the next screen.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class InductionToTRLRouteNavigator : RouteNavigatorBase
    {
    }
}
