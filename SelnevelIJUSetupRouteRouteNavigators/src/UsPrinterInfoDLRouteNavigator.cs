/*
 * Picks the screen after printer info download from the last command. Wireless and wired commands
 * share the network connection check, and USB goes to the USB connection check. An automatic
 * advance is decided by two booleans in the cloned last process result. Other commands return
 * null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Commands;
using Selnevel.IJ.MSetup.WPF.ViewModel.Commands;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// プリンター情報ダウンロードの遷移クラス
    /// </summary>
    public class UsPrinterInfoDLRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                case nameof(ConnectByWirelessCommand):
                    return "UsConnectionCheckForNWPrinterViewModel";
                case nameof(ConnectByUSBCommand):
                    return "UsConnectionCheckForUSBPrinterViewModel";
                case nameof(ConnectByWiredCommand):
                    return "UsConnectionCheckForNWPrinterViewModel";
                case nameof(OtherConnectIFCommand):                 // Debug用パスを追加。
                    return "SelectIFForUniqueProductsViewModel";
                case nameof(AutoNavigateCommand):
                    object[] results = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                    // Non-bool entries read as null, and a null array leaves both null, which ends
                    // at the unique-products interface selection.
                    var newInstallResult = results?[0] as bool?;
                    var inductionLSResult = results?[1] as bool?;
                    // The first flag wins: true, true goes to USB device detection, and false,
                    // true goes to the status read for initial setup.
                    if (newInstallResult == true)
                    {
                        return "DetectUSBDeviceViewModel";
                    }
                    // バックグラウンド設定が完了している場合は、機能選択へ自動遷移
                    else if (inductionLSResult == true)
                    {
                        return "GetDeviceStatusForInitialSetupViewModel";
                    }
                    else
                    {
                        return "SelectIFForUniqueProductsViewModel";
                    }
            }
            return null;
        }
    }     
}
