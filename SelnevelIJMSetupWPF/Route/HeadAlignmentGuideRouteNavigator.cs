using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-10" in this layer (wrapped by UsHeadAlignmentGuideRouteNavigator): none,
    /// the setup ends.
    /// </summary>
    public class HeadAlignmentGuideRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return null;
        }
    }
}
