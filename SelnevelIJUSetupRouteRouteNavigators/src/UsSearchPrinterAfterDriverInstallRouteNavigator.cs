/*
 * After the printer search that follows driver install, the general hook moves on to the
 * queue-creating screen with no conditions.
 */
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// このクラスは「プリンター検索」画面の遷移を定義します。
    /// </summary>
    public class UsSearchPrinterAfterDriverInstallRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            return "UsQueueCreatingViewModel";
        }
    }
}
