/*
 * Routes after the CLS settings send: a first element of Success in the last process result array
 * leads to SearchPrinterAfterCLSViewModel, and any other or missing value leads to
 * CLSFailViewModel.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// リモートUI用の画面遷移クラス
    /// </summary>
    public class UsCLSSendSettingsRouteNavigator : USetupRouteNavigatorBase<CLSSendSettingsRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            // This is the same test as the non-admin variant; only the success screen differs.
            if (((LastProcess.ProcessResult as object[])?.ElementAtOrDefault(0) as ViewProcessResult?) == ViewProcessResult.Success)
            {

                return "SearchPrinterAfterCLSViewModel";
            }
            else
            {
                return "CLSFailViewModel";
            }
        }
    }
}
