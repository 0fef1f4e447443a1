using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsHeadAlignmentGuideRouteNavigator ("3-5-10").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class HeadAlignmentGuideRouteNavigator : RouteNavigatorBase
    {
    }
}
