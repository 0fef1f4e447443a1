using Selnevel.IJ.USetup.ViewModel;
// ReSharper disable once RedundantUsingDirective

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// This class defines the transition of this screen
    /// </summary>
    public class UsQueueCreatingRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            // Every command leads to the first device status screen.
            return "GetDeviceStatusFirstViewModel";
        }
    }
}
