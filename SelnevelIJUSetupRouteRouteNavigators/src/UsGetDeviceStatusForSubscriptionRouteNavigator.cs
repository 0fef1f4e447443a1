/*
 * Chooses where to go after the device status for subscription step. Both entry points share one
 * core that reads the last recorded command and process result. Only an AutoNavigateCommand moves
 * on. A failed PF update goes to the reboot view model when the update was cancelled and yields
 * null when it was not. Any other state goes to the setup-complete view model name that the caller
 * passes in.
 */
using System.Collections.Generic;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;


namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class UsGetDeviceStatusForSubscriptionRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextViewModelNameBaseCore("UsSetupCompleteWithoutDefaultSetViewModel");
        }

        internal override string GetNextViewModelNameBase()
        {
            return GetNextViewModelNameBaseCore("UsSetupCompleteWithoutTestPrintViewModel");
        }

        private string GetNextViewModelNameBaseCore(string vmNameForSetupComplete)
        {
            if (ActivityHistory.LastCommandAsClone.CommandName == "AutoNavigateCommand")
            {
                var procRslt = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                // A null result array or an item of the wrong type falls back to the default state
                // and false, via GetValueOrDefault.
                SubScriptionState scRslt = (procRslt?[0] as SubScriptionState?).GetValueOrDefault();
                bool updateCancelled = (procRslt?[1] as bool?).GetValueOrDefault();

                if (scRslt == SubScriptionState.UpdatePfFailed)
                {
                    if (updateCancelled)
                    {
                        return "UsFinishRebootPCViewModel";
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // Route next VM to setup end.
                    return vmNameForSetupComplete;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
