/*
 * Routes from the automatic search for the target wired printer: on an automatic advance, Success
 * leads to the wired success screen and any other result to the wired failure screen; other
 * commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 対象プリンターの自動検索（有線LAN）の遷移クラス
    /// </summary>
    public class UsSearchTargetWiredPrinterRouteNavigator : USetupRouteNavigatorBase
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
                    return "SearchTargetWiredPrinterSuccessViewModel";
                }
                return "UsSearchWiredPrinterFailViewModel";
            }
            return null;
        }
    }
}
