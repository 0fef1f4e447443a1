/*
 * Routes from the full printer search by the last command. Connecting, or choosing another
 * interface, leads to the two printer info download screens. EP detection leads to the EP master
 * setup download, and cancel leads to common-products interface selection. An automatic advance
 * reaches the search success screen only when the result array passes both checks; anything else
 * returns null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Commands;
using Selnevel.IJ.MSetup.WPF.ViewModel.Commands;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// プリンター特定(全台検索)の遷移クラス
    /// </summary>
    public class UsSearchFullPrinterRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {                
                // 対象の機種が検出できた場合"次へ"で通信条件設定スキップ画面へ
                case nameof(ConnectCommand):
                    return "UsPrinterInfoDLAfterCLSInductionViewModel";

                // 以下は…そのほかを選択 → OKボタン相当。
                case nameof(OtherConnectIFInPopupCommand):
                    return "UsPrinterInfoDLAfterCLSInductionNoContinueViewModel";

                case nameof(AutoNavigateCommand):
                    // Example: { Success, true } or { None, true } reaches the success screen,
                    // while { Success, false }, a non-array result, or an array with neither
                    // Success nor None goes to common-products selection.
                    if (LastProcess?.ProcessResult is object[] results)
                    {
                        // 探索が成功した、あるいは探索していない場合
                        if (results.Contains(ViewProcessResult.Success) || results.Contains(ViewProcessResult.None))
                        {
                            //シンプル無線設定成功かチェックする
                            if (results.Contains(true))
                            {
                                return "UsSearchFullPrinterSuccessViewModel";
                            }
                        }
                    }
                    return "SelectIFForCommonProductsViewModel";
                // [通信条件を設定してください]→[キャンセル]ボタンを押下した場合
                case nameof(InnerCommandForSelectCancel):
                    return "SelectIFForCommonProductsViewModel";

                case nameof(EPDetectAutoNavigateCommand):
                    return "EPMasterSetupDownloadViewModel";
            }
            return null;
        }
    }
}
