using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// This class defines the transition of this screen
    /// </summary>
    public class PrinterInfoDLAfterConnectRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            // Every command leads to the capability check.
            return "GetDeviceCapabilityViewModel";
        }
    }
}
