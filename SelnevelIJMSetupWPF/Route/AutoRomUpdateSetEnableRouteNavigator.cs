using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-8" in this layer, wrapped by UsAutoRomUpdateSetEnableRouteNavigator: the head
    /// alignment guide when it is shown; null where the setup ends.
    /// </summary>
    public class AutoRomUpdateSetEnableRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return true.Equals(LastProcess?.ProcessResult) ? "HeadAlignmentGuideViewModel" : null;
        }
    }
}
