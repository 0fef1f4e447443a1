/*
 * Picks the screen after the non-admin CLS settings send: Success as the first element of the last
 * process result leads to the non-admin printer search, and anything else leads to
 * CLSFailViewModel.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.Route;
using System.Linq;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// CLS通信設定送信の遷移クラス
    /// </summary>
    public class CLSSendSettingsForNonAdminUserRouteNavigator 
        : USetupRouteNavigatorBase<CLSSendSettingsRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            // A non-array result, an empty array or a first element that is not a
            // ViewProcessResult all fail this comparison.
            if (((LastProcess.ProcessResult as object[])?.ElementAtOrDefault(0) as ViewProcessResult?) == ViewProcessResult.Success)
            {

                return "SearchPrinterAfterCLSForNonAdminUserViewModel";
            }
            else
            {
                return "CLSFailViewModel";
            }
        }
    }
}
