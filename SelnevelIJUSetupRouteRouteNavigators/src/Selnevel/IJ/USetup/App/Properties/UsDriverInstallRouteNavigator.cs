/*
 * Routes after driver installation: a last process result array holding a boxed true anywhere
 * leads to the post-install printer search, and otherwise to queue creation.
 */
using System.Linq;
using Selnevel.IJ.USetup.Route.RouteNavigators;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// 画面遷移クラス
    /// </summary>
    public class UsDriverInstallRouteNavigator : USetupRouteNavigatorBase
    { 

        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {

            object[] o = LastProcess?.ProcessResult as object[];
            // Contains compares with Equals, so only a bool true matches; a null or non-array
            // result yields null, which is not == true.
            return (o?.Contains(true) == true) ? "SearchPrinterAfterDriverInstallViewModel" : "UsQueueCreatingViewModel";
        }
    }       
}
