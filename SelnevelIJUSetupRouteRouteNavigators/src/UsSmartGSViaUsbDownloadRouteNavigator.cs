/*
 * Routes from the SmartGS via USB download screen. The x86/x64 and Arm64 hooks pass one induction
 * location screen name and the general hook another; the core method branches on the last command
 * name and hands the Wi-Fi infrastructure command to a helper that reads induction result,
 * connected flag and owner login flag from slots 0 to 2 of the last process's object array.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSmartGSViaUsbDownloadRouteNavigator.
    /// USセットアップ、ダウンロード画面のルートナビゲータクラス
    /// </summary>
    public class UsSmartGSViaUsbDownloadRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return this.GetNextViewModelNameBaseCore("InductionLocationServiceViewModel");
        }

        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            // Arm64 takes the x86/x64 route unchanged.
            return this.GetNextVmNameForx86x64UserSetupHelperExecuted();
        }

        internal override string GetNextViewModelNameBase()
        {
            return this.GetNextViewModelNameBaseCore("UsInductionLocationServiceWithoutDesktopViewModel");
        }
        
        /// <summary>
        /// This operation returns next screen name information.
        /// </summary>
        private string GetNextViewModelNameBaseCore(string inductionLocationVMName)
        {
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                case "WifiInfraSetupCommand":
                    return this.GetNextViewModelNameForSelectWifiInfraSetup(inductionLocationVMName);

                // USBSetup
                case "UsbSetupCommand":
                // Both USB commands share one target.
                case "ConnectByUSBCommand":
                    return "UsConnectionCheckForUSBPrinterViewModel";

                case "OtherConnectIFCommand":
                    return "SelectIFForUniqueProductsViewModel";

                // Auto-navigation continues within the USB SmartGS flow to its starter screen.
                case "AutoNavigateCommand":
                    return "SmartGSViaUsbStarterViewModel";

                default:
                    // Any other command name returns null.
                    return null;
            }
        }

        /// <summary>
        /// This operation returns next screen name information.
        /// </summary>
        private string GetNextViewModelNameForSelectWifiInfraSetup(string inductionLocationVMName)
        {
            // A non-array result leaves all three values null and ends at the manual WebTRL screen
            // with interface selection.
            var results = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            var preConnectMethodResult = results?[0] as AppCLSInductionResult?;
            var isConnected = results?[1] as bool?;
            var doesPrinterOwnerAccountHasLogin = results?[2] as bool?;

            // Copied from SelectIFForCommonProductsRouteNavigator
            if (preConnectMethodResult == AppCLSInductionResult.ExecuteQuickSetup)
            {
                // Connected and logged in reaches the induction location screen; connected without
                // login falls through to the manual screen; not connected or unknown goes to the
                // WC key check.
                if (isConnected != null && isConnected.Value)
                {
                    if (doesPrinterOwnerAccountHasLogin != null && doesPrinterOwnerAccountHasLogin.Value)
                    {
                        return inductionLocationVMName;
                    }
                }
                else
                {
                    return "WCKeyCheckViewModel";
                }
            }
            else if (preConnectMethodResult == AppCLSInductionResult.UnsupportNic)
            {
                // Unsupported NIC requires both flags to be true.
                if (isConnected != null && isConnected.Value && doesPrinterOwnerAccountHasLogin != null && doesPrinterOwnerAccountHasLogin.Value)
                {
                    return inductionLocationVMName;
                }
            }

            // Fallback for every other induction result and for the unmet cases above.
            return "WebTRLManualWithSelectIFViewModel";
        }
    }
}
