/*
 * Routes from the wired printer search using two entries in the cloned last process list,
 * StartupProcess and PreAutoNavigateProcess. Only an automatic advance is routed; other commands
 * return null.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// プリンター検索（有線LAN）の遷移クラス
    /// </summary>
    public class UsSearchWiredPrinterRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            ViewCommand viewCommand = ActivityHistory.LastCommandAsClone;
            // FirstOrDefault leaves either process null when absent, and the ?. reads below then
            // see a value that is neither Success nor None.
            var viewProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            var preViewProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            if (viewCommand.CommandName == nameof(Selnevel.IJ.Common.ViewModel.Commands.AutoNavigateCommand))
            {
                object result = viewProcess?.ProcessResult;
                if (result is ViewProcessResult viewProcessResult && viewProcessResult == ViewProcessResult.Success)
                {
                    return "UsSearchWiredPrinterSuccessViewModel";
                }
                else
                {
                    result = viewProcess?.ProcessResult;
                    // With a None startup result, the bool from PreAutoNavigateProcess decides:
                    // None with true gives the success screen, while None with false or a missing
                    // process gives failure.
                    if (result is ViewProcessResult viewProcessResultNone && viewProcessResultNone == ViewProcessResult.None)
                    {
                        result = preViewProcess?.ProcessResult;
                        if (result is bool resultBool && resultBool)
                        {
                            return "UsSearchWiredPrinterSuccessViewModel";
                        }
                    }
                    return "UsSearchWiredPrinterFailViewModel";
                }

            }

            return null;
        }
    }
}
