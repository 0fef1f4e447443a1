/*
 * Fixed routes from the setup helper launch screen: the base override goes to the location service
 * check, and the x86/x64 override goes to the ESP install screen instead.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// US用のセットアップヘルパー起動画面の遷移クラス
    /// </summary>
    public class LaunchSetupHelperRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// </summary>
        internal override string GetNextViewModelNameBase()
        {
            return "UsCheckLocationServiceViewModel";
        }

        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return "UsEspInstallViewModel";
        }
    }
}
