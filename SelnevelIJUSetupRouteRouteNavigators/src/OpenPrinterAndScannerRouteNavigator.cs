using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// This class defines the transition of this screen
    /// </summary>
    public class OpenPrinterAndScannerRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            // Every command leads to the device status screen.
            return "GetDeviceStatusFirstViewModel";
        }
    }
}
