/*
 * Routes from the search-by-IP-address screen using the result of the StartupProcess entry in the
 * cloned last process list. A successful automatic advance goes to the success screen, and
 * search-again goes back to IP input. EP detection goes to the EP master setup download.
 * Everything else, including a non-Success automatic advance, returns null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.Route;
using System;
using System.Linq;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// IPアドレス指定によるプリンター検索画面の遷移クラス
    /// </summary>
    public class UsSearchPrinterWithIPAddressRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            // First runs before the command is checked, so the list needs a StartupProcess entry
            // for every command, or First throws InvalidOperationException.
            ViewProcess viewProcess = ActivityHistory.LastProcessListAsClone
                .First(vp => vp.ProcessName == "StartupProcess");

            switch (LastCommand.CommandName)
            {
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.AutoNavigateCommand):

                    //検索が成功した場合のみ
                    if (viewProcess.ProcessResult.Equals(ViewProcessResult.Success))
                    {
                        return "SearchPrinterWithIPAddressSuccessViewModel";
                    }
                    // Leaving the switch sends a non-Success search to the null return.
                    break;
                
                case nameof(Selnevel.IJ.MSetup.WPF.ViewModel.Commands.SearchAgainCommand):
                    return "InputIPAddressViewModel";

                case nameof(Selnevel.IJ.Common.ViewModel.Commands.EPDetectAutoNavigateCommand):
                    return "EPMasterSetupDownloadViewModel";
            }
            return null;
        }
    }

}
