using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-16". The PC back on its own network, the printer set to another is not reached.
    /// </summary>
    public class CLSReturnPCSsidRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "CLSFailAfterReturnPCSsidViewModel";
        }
    }
}
