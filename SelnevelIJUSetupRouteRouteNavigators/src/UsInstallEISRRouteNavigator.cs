/*
 * Routes on from the EISR install step only for an AutoNavigateCommand. A RetryRemoteUI process
 * result leads to the EISR execute view model, and any other result, or no process, leads to the
 * device status view model. Other commands yield null.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;



namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class UsInstallEISRRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            if (RouteNavigatorBase.LastCommand.CommandName == "AutoNavigateCommand")
            {
                return
                    ActivityHistory.LastProcessAsClone?.ProcessResult.Equals(ViewProcessResult.RetryRemoteUI) == true ?
                        "ExecuteEISRViewModel" :
                        "UsGetDeviceStatusForSubScriptionViewModel";
            }
            else
            {
                return null;
            }

        }
    }
}
