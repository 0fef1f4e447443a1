/*
 * Routes from the SmartGS via USB completion screen. The x86/x64 and Arm64 hooks pass one
 * induction location screen name and the general hook another; the core method branches on the
 * last command name and hands the Wi-Fi infrastructure command to a helper that reads induction
 * result, connected flag and owner login flag from slots 0 to 2 of the last process's object
 * array.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSmartGSViaUsbCompleteRouteNavigator.
    /// USセットアップ、インストール完了画面のルートナビゲータクラス
    /// </summary>
    public class UsSmartGSViaUsbCompleteRouteNavigator : USetupRouteNavigatorBase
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
            // Only the Wi-Fi infrastructure and USB setup commands are routed; any other name
            // returns null.
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                case "WifiInfraSetupCommand":
                    return this.GetNextViewModelNameForSelectWifiInfraSetup(inductionLocationVMName);

                // USBSetup
                case "UsbSetupCommand":
                    return "UsConnectionCheckForUSBPrinterViewModel";

                default:
                    return null;
            }
        }

        /// <summary>
        /// This operation returns next screen name information.
        /// </summary>
        private string GetNextViewModelNameForSelectWifiInfraSetup(string inductionLocationVMName)
        {
            // A non-array result leaves all three values null, which ends at the manual WebTRL
            // screen with interface selection.
            var results = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            var preConnectMethodResult = results?[0] as AppCLSInductionResult?;
            var isConnected = results?[1] as bool?;
            var doesPrinterOwnerAccountHasLogin = results?[2] as bool?;

            // Copied from SelectIFForCommonProductsRouteNavigator
            if (preConnectMethodResult == AppCLSInductionResult.ExecuteQuickSetup)
            {
                // With quick setup, connected and logged in goes to the induction location screen,
                // not connected or unknown goes to the WC key check, and connected without login
                // falls through to the manual screen.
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

            // The fallback here is the WebTRL manual screen with interface selection, not the one
            // with a back button that the interface selection navigators use.
            return "WebTRLManualWithSelectIFViewModel";
        }
    }
}
