/*
 * After the ESP install screen the route always continues to the location service check, the same
 * screen the setup helper launch base route leads to.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// USセットアップヘルパー起動画面の遷移クラス
    /// </summary>
    public class UsEspInstallRouteNavigator : USetupRouteNavigatorBase<EspInstallRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return "UsCheckLocationServiceViewModel";
        }
    }
}
