/*
 * Fixed routing for the connection success screen: the x86/x64 helper-executed hook leads to the
 * unique products download, and the general hook leads to the printer info download after connect.
 */
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// This class defines the transition of this screen
    /// </summary>
    public class UsConnectionSuccessRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return "UsUniqueProductsDLViewModel";
        }

        internal override string GetNextViewModelNameBase()
        {
            return "PrinterInfoDLAfterConnectViewModel";
        }
    } 
}
