/*
 * Decides where to go after the auto ROM update disable step, using only whether the most recent
 * process in the activity history reported a true result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 完了画面の遷移を定義します。
    /// </summary>
    public class UsAutoRomUpdateSetDisableRouteNavigator : USetupRouteNavigatorBase<AutoRomUpdateSetDisableRouteNavigator>
    {
        internal override string GetNextViewModelNameBase()
        {
            // 後処理トリガが成功した場合はヘッドアライメントガイド画面へ
            // 失敗した場合は完了画面へ遷移
            if ((bool)ActivityHistory.LastProcessAsClone?.ProcessResult)
            {
                return "HeadAlignmentGuideViewModel";
            }

            // Reached when that result is false.
            return "UsFinishSetupViewModel";
        }
    }
}
