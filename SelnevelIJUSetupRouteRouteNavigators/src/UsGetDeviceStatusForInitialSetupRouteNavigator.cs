/*
 * Chooses the screen after reading printer status for initial setup, from the last command and,
 * for Wi-Fi setup, from a three-value process result. The setup-helper overrides and the base
 * override share one switch; they change only the location-service induction screen used on the
 * Wi-Fi success path. USB commands go to the USB connection check, an automatic advance goes to
 * the USB download, and unlisted commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Commands;


namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// プリンターの状態取得（初回利用時設定用）の遷移クラス
    /// </summary>
    public class UsGetDeviceStatusForInitialSetupRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextViewModelNameBaseCore("InductionLocationServiceViewModel");
        }

        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            return GetNextVmNameForx86x64UserSetupHelperExecuted();
        }

        /// <summary>
        /// 次に遷移するViewModel名を返す。
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return GetNextViewModelNameBaseCore("UsInductionLocationServiceWithoutDesktopViewModel");
        }

        private string GetNextViewModelNameBaseCore(string inductionLocationVMName)
        {
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                // "Wi-Fi設定"選択時
                case nameof(WifiInfraSetupCommand):
                    return GetNextViewModelNameForSelectWifiInfraSetup(inductionLocationVMName);

                // "USB設定"選択時
                case nameof(UsbSetupCommand):

                // "USBケーブルを使って接続"選択時
                case nameof(ConnectByUSBCommand):
                    return "UsConnectionCheckForUSBPrinterViewModel";

                // Debug用パスを追加。
                case nameof(OtherConnectIFCommand):
                    return "SelectIFForUniqueProductsViewModel";

                case nameof(AutoNavigateCommand):
                    return "SmartGSViaUsbDownloadViewModel";
            }
            return null;
        }

        private string GetNextViewModelNameForSelectWifiInfraSetup(string inductionLocationVMName)
        {
            // The entries are an AppCLSInductionResult followed by two bools; entries of the wrong
            // type read as null.
            object[] lastProcessResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            AppCLSInductionResult? stateResult = lastProcessResult?[0] as AppCLSInductionResult?;
            bool? clsResult = lastProcessResult?[1] as bool?;
            bool? inductionLocationResult = lastProcessResult?[2] as bool?;
            // For ExecuteQuickSetup, clsResult and inductionLocationResult both true give the
            // induction screen, and clsResult not true gives WCKeyCheckViewModel. Example:
            // ExecuteQuickSetup, true, false reaches the manual screen at the end.
            if (stateResult == AppCLSInductionResult.ExecuteQuickSetup)
            {
                if (clsResult == true)
                {
                    if (inductionLocationResult == true)
                    {
                        return inductionLocationVMName;
                    }
                }
                else
                {
                    return "WCKeyCheckViewModel";
                }
            }
            else if (stateResult == AppCLSInductionResult.UnsupportNic) 
            {
                if (clsResult == true)
                {
                    if (inductionLocationResult == true)
                    {
                        return inductionLocationVMName;
                    }
                }
            }
            // Every unmatched combination, including a null or non-array result, lands here.
            return "WebTRLManualWithSelectIFViewModel";
        }
    }
}
