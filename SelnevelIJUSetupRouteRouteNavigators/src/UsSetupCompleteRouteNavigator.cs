/*
 * After setup completion, the base lookup always names the reboot-PC finish view model.
 */
namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class UsSetupCompleteRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            return "UsFinishRebootPCViewModel";
        }
    }
}
