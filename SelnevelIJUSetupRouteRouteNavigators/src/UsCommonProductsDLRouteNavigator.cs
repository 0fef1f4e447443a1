/*
 * Routes after the parts download: only a last process result equal to ViewProcessResult.Success
 * continues to the setup helper launch, and anything else goes to the download-cancelled screen.
 */
using Selnevel.IJ.MSetup.WPF.Route;

using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 部品ダウンロードの遷移クラス
    /// </summary>
    public class UsCommonProductsDLRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            // キャンセル時
            if (!(((LastProcess?.ProcessResult) is ViewProcessResult) && ((ViewProcessResult)LastProcess?.ProcessResult == ViewProcessResult.Success)))
            {
                //ダウンロードをキャンセルしました画面に遷移する。
                return "UsCommonProductsDLCancelingViewModel";
            }
            //ダウンロード完了後
            else
            {
                // Reached only when the result is boxed as a ViewProcessResult equal to Success; a
                // null LastProcess or another type takes the cancel branch above.
                return "LaunchSetupHelperViewModel";
            }
        }
    }
}
