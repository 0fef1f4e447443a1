/*
 * Maps the command from the background CLS search screen to the next screen. The setup-helper
 * overrides and the base override share one switch that differs only in the CLS connection screen
 * returned for ConnectCommand. ConnectOtherPrinterCommand and AlternativeMethodCommand both lead
 * to WebTRLManualViewModel. Unlisted commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.Common.ViewModel.Commands;
using Selnevel.IJ.MSetup.WPF.ViewModel.Commands;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// CLS繋ぎ接続バックグラウンド検索の遷移クラス
    /// </summary>
    public class UsSearchCLSBackgroundRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextViewModelNameBaseCore("CLSConnectionViewModel");
        }

        /// <summary>
        /// Arm64 reuses the x86/x64 route, so both get CLSConnectionViewModel for ConnectCommand.
        /// </summary>
        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            return GetNextVmNameForx86x64UserSetupHelperExecuted();
        }

        internal override string GetNextViewModelNameBase()
        {
            return GetNextViewModelNameBaseCore("UsCLSConnectionViewModel");
        }

        private string GetNextViewModelNameBaseCore(string clsConnectionVMName)
        {
            switch (LastCommand.CommandName)
            {
                // 開梱組立誘導での設定対象のプリンタ名選択後、[次へ]ボタン選択で シンプル無線設定へ。
                case nameof(SetTargetAndConnectCommand):
                    return "UsPrinterInfoDLAfterCLSInductionViewModel";
                case nameof(ConnectCommand):
                    return clsConnectionVMName;
                case nameof(ConnectOtherPrinterCommand):
                    return "WebTRLManualViewModel";
                case nameof(OtherConnectIFInPopupCommand):      
                    return "SelectIFForUniqueProductsViewModel";
                case nameof(AlternativeMethodCommand):
                    return "WebTRLManualViewModel";
                // An inner EP connect goes straight to the EP master setup download.
                case nameof(InnerEPConnectCommand):
                    return "EPMasterSetupDownloadViewModel";
            }
            return null;
        }
    }

}
