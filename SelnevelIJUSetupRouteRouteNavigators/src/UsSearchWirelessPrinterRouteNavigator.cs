/*
 * Decides the outcome of the wireless printer search once the screen auto-navigates, by looking up
 * the startup and pre-auto-navigate processes by name in the last process list.
 */
using System.Linq;
using Selnevel.IJ.USetup.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSearchWirelessPrinterRouteNavigator.
    /// USセットアップで、無線プリンターを検索する処理を行うPageの画面遷移を定義します。
    /// </summary>
    public class UsSearchWirelessPrinterRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            var lastCommand = ActivityHistory.LastCommandAsClone;
            // FirstOrDefault gives null when no process with that name was recorded, and the
            // null-conditional reads below then lead to the fail route.
            var startupProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            var preAutoNavigateProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            if (lastCommand.CommandName == "AutoNavigateCommand")
            {
                var startupResult = startupProcess?.ProcessResult as ViewProcessResult?;
                if (startupResult == ViewProcessResult.Success)
                {
                    return "UsSearchWirelessPrinterSuccessViewModel";
                }

                // A cancelled startup still counts as success when the pre-auto-navigate process
                // returned true; Cancel with false or null goes to fail.
                if (startupResult == ViewProcessResult.Cancel && (preAutoNavigateProcess?.ProcessResult as bool?) == true)
                {
                    return "UsSearchWirelessPrinterSuccessViewModel";
                }

                return "UsSearchWirelessPrinterFailViewModel";
            }

            // Commands other than auto-navigate return null.
            return null;
        }
    }
}
