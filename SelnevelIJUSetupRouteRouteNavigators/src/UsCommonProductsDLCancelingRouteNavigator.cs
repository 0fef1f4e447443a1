/*
 * After the download-cancelled screen, the route always goes back to the parts download screen,
 * UsCommonProductsDLViewModel.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 部品ダウンロードのキャンセル遷移クラス
    /// </summary>
    public class UsCommonProductsDLCancelingRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return "UsCommonProductsDLViewModel";
        }
    }
}
