using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-7". Cableless setup given up, the printer is set up by the manual.
    /// </summary>
    public class CLSDisconnectRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "WebTRLManualViewModel";
        }
    }
}
