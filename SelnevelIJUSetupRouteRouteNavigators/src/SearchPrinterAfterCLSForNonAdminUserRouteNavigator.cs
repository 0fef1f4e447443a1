/*
 * Passes the next screen after the non-admin post-CLS printer search straight through from
 * MsRouteNavigator.GetNextViewModelName, adding no routing of its own.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// プリンター検索画面の遷移クラス
    /// </summary>
    public class SearchPrinterAfterCLSForNonAdminUserRouteNavigator 
        : USetupRouteNavigatorBase<SearchPrinterAfterCLSRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return MsRouteNavigator.GetNextViewModelName();
        }
    }
}
