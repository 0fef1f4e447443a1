/*
 * Routes from the target Wi-Fi printer search: on an automatic advance, Success leads to the
 * wireless success screen and any other result to the wireless failure screen; other commands
 * return null.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 対象プリンター検索(Wi-Fi)の遷移クラス
    /// </summary>
    public class UsSearchTargetWirelessPrinterRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            ViewCommand viewCommand = ActivityHistory.LastCommandAsClone;
            var result = LastProcess?.ProcessResult;
            if (viewCommand.CommandName == nameof(Selnevel.IJ.Common.ViewModel.Commands.AutoNavigateCommand))
            {
                // Equals is called on the result itself, so this branch expects a non-null process
                // result.
                if(result.Equals(ViewProcessResult.Success))
                {
                    return "SearchTargetWirelessPrinterSuccessViewModel";
                }
                return "UsSearchWirelessPrinterFailViewModel";
            }
            return null;
        }
    }
}
