/*
 * Its general hook always returns the setup finish screen, whatever command or process result came
 * before it.
 */
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 完了画面の遷移を定義します。
    /// </summary>
    public class UsHeadAlignmentGuideRouteNavigator : USetupRouteNavigatorBase<HeadAlignmentGuideRouteNavigator>
    {
        internal override string GetNextViewModelNameBase()
        {
            return "UsFinishSetupViewModel";
        }
    }
}
