/*
 * Routes from the interface selection screen for common products. The x86/x64 and Arm64 helper
 * hooks pass one induction location screen name and the general hook passes another, and all three
 * feed one core method that branches on the last command name. For the Wi-Fi command it reads a
 * four-slot object array from the last process: induction result, connected flag, owner login flag
 * and Wi-Fi NIC state.
 */
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSelectIFForCommonProductsRouteNavigator.
    /// USセットアップ、IF選択用ルートナビゲータクラス
    /// </summary>
    public class UsSelectIFForCommonProductsRouteNavigator : USetupRouteNavigatorBase<SelectIFForCommonProductsRouteNavigator>
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return this.GetNextViewModelNameBaseCore("InductionLocationServiceViewModel");
        }

        /// <summary>
        /// Arm64 takes exactly the same route as x86/x64.
        /// </summary>
        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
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
            // The null-conditional lets a missing last command match no case and return null.
            switch (LastCommand?.CommandName)
            {
                // USBSetup
                case "InnerGotoNextCommand":
                    return "UsConnectionCheckForUSBPrinterViewModel";

                case "SelectWifiIfInnerCommand":
                    var processResults = LastProcess?.ProcessResult as object[];
                    var connectionMethodResult = processResults?[0] as AppCLSInductionResult?;
                    var isConnected = processResults?[1] as bool?;
                    var doesPrinterOwnerAccountHasLogin = processResults?[2] as bool?;
                    var nicWifiState = processResults?[3] as WifiNicState?;
                    // Any NIC state other than disabled in Windows, including a missing one, goes
                    // to the router check before the induction result is even looked at.
                    if (nicWifiState != WifiNicState.DisabledInWindows)
                    {
                        return "WirelessRouterCheckViewModel";
                    }

                    if (connectionMethodResult == AppCLSInductionResult.ExecuteQuickSetup)
                    {
                        // Connected but not logged in leaves this block and reaches the manual
                        // WebTRL screen below; not connected or unknown goes to the WC key check.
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
                    else if (connectionMethodResult == AppCLSInductionResult.UnsupportNic)
                    {  
                        // Unsupported NIC reaches the induction location only when both flags are
                        // true.
                        if (isConnected != null && isConnected.Value && doesPrinterOwnerAccountHasLogin != null && doesPrinterOwnerAccountHasLogin.Value)
                        {
                            return inductionLocationVMName;
                        }
                    }

                    // Fallback for every other induction result and for the unmet cases above.
                    return "WebTRLManualWithBackButtonViewModel";

                // 有線LANSetup
                case "SelectWiredIfInnerCommand":
                    return "WebTRLWiredViewModel";

                // IPSearch
                case "IPSearchButtonCommand":
                    return "InputIPAddressViewModel";
            }

            return null;
        }
    }
}
