/*
 * After IP address entry the route always goes to the US search-by-IP-address screen, whatever
 * command or result was recorded.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// IPアドレス入力画面の遷移クラス
    /// </summary>
    public class UsInputIPAddressRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return "UsSearchPrinterWithIPAddressViewModel";
        }
    }
}
