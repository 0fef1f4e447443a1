/*
 * The base next-view-model lookup here always names the device status for subscription view model.
 */
namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class UsExecuteEISRRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            return "UsGetDeviceStatusForSubScriptionViewModel";
        }
    }
}
