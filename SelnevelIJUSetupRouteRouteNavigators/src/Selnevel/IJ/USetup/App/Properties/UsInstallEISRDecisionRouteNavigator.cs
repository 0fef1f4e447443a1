/*
 * Picks the next view model: when the x86x64 helper's recorded process result is true, the EISR
 * install view model follows; otherwise, and on the base path, the device status view model
 * follows.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.USetup.Route.RouteNavigators;




namespace Selnevel.IJ.USetup.App.Properties
{
    public class UsInstallEISRDecisionRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            // A missing process or a non-bool result becomes null, which is not true and so falls
            // to the device status view model.
            var rslt = ActivityHistory.LastProcessAsClone?.ProcessResult as bool?;

            return 
                rslt == true ? 
                    "InstallEISRViewModel" : 
                    "UsGetDeviceStatusForSubScriptionViewModel";
        }

        internal override string GetNextViewModelNameBase()
        {
            return "UsGetDeviceStatusForSubScriptionViewModel";
        }
    }
}
