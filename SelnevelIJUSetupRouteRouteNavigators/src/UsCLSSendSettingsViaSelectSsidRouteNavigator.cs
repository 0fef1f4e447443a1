/*
 * Routes after the CLS settings send on the SSID-selection path: Success as the first element of
 * the last process result array leads to the SSID-path printer search, and anything else leads to
 * CLSFailViewModel.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// CLS通信設定送信(SSID入力)の遷移クラス
    /// </summary>
    public class UsCLSSendSettingsViaSelectSsidRouteNavigator : USetupRouteNavigatorBase<CLSSendSettingsViaSelectSsidRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            // A non-array result, an empty array or a non-ViewProcessResult first element all take
            // the failure branch.
            if (((LastProcess.ProcessResult as object[])?.ElementAtOrDefault(0) as ViewProcessResult?) == ViewProcessResult.Success)
            {

                return "SearchPrinterAfterCLSViaSelectSsidViewModel";
            }
            else
            {
                return "CLSFailViewModel";
            }
        }
    }
}
