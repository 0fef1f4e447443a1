/*
 * Decides where the CLS induction check screen goes next from the last command name and two
 * booleans in the last process result. The two setup-helper overrides and the base override share
 * one switch. They differ only in the screen returned after a successful connect:
 * CLSConnectionViewModel for the setup-helper overrides, UsCLSConnectionViewModel for the base
 * override.
 */
using System.Linq;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// CLS接続誘導の遷移クラス
    /// </summary>
    public class CheckCLSInductionRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextViewModelNameBaseCore("CLSConnectionViewModel");
        }

        /// <summary>
        /// Routes Arm64 exactly like x86/x64, so both get CLSConnectionViewModel on a successful
        /// connect.
        /// </summary>
        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            return GetNextVmNameForx86x64UserSetupHelperExecuted();
        }

        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return GetNextViewModelNameBaseCore("UsCLSConnectionViewModel");
        }

        private string GetNextViewModelNameBaseCore(string clsConnectionVMName)
        {
            object[] results;
            results = LastProcess?.ProcessResult as object[];
            // A missing array, a missing element or a non-bool element each count as false, so an
            // empty result behaves like a failed connect.
            bool result0 = results?.ElementAtOrDefault(0) as bool? ?? false;
            bool result1 = results?.ElementAtOrDefault(1) as bool? ?? false;

            switch (LastCommand.CommandName)
            {
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.ConnectCommand):
                    // 接続できたら次の画面へ進む。
                    if (result0)
                    {
                        return clsConnectionVMName;
                    }
                    else
                    {
                        // [接続できない]ボタンで無線LAN設定へ。
                        return "UsPrinterInfoDLAfterCLSInductionViewModel";
                    }
                
                // 開梱・組立完了画面のその他を選択時
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.OtherConnectIFInPopupCommand):
                    // Example: result0 true gives the unique-products interface selection, and
                    // false gives the printer info download that does not continue.
                    return result0 ? "SelectIFForUniqueProductsViewModel" : "UsPrinterInfoDLAfterCLSInductionNoContinueViewModel";

                case nameof(Selnevel.IJ.Common.ViewModel.Commands.AutoNavigateCommand):
                    // result1 is checked first. When it is false, the common-products interface
                    // selection is chosen whatever result0 holds. When it is true, result0 picks
                    // between the unique-products selection and the printer info download.
                    if (result1)
                    {
                        return result0 ? "SelectIFForUniqueProductsViewModel" : "UsPrinterInfoDLViewModel";
                    }
                    else
                    {
                        return "SelectIFForCommonProductsViewModel";
                    }

                case nameof(Selnevel.IJ.Common.ViewModel.Commands.EPDetectAutoNavigateCommand):
                    return "EPMasterSetupDownloadViewModel";
                   
                // Commands not listed above get no route.
                default:
                    return null;
            }
        }
    }       
}
