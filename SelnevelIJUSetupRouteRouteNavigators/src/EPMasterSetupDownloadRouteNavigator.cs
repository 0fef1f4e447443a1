/*
 * Always sends the EP master setup download screen on to EPMasterSetupExecuteViewModel, without
 * reading any command or process result from the activity history.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 戻り誘導時のマスターセットアップ情報DL遷移クラス
    /// </summary>
    public class EPMasterSetupDownloadRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return "EPMasterSetupExecuteViewModel";
        }
    }
}
