/*
 * Routes from the interface selection screen for unique products. The x86/x64 and Arm64 helper
 * hooks pass one pair of CLS connection and induction location screen names, the general hook
 * another pair, and a single core method branches on the last command name. The last process's
 * result is read as an object array up front; the Wi-Fi command uses slots 0, 1 and 3 to 7, and
 * the wired command uses slot 2.
 */
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSelectIFForUniqueProductsRouteNavigator.
    /// USセットアップ、画面間の遷移制御を保持するクラスです。
    /// </summary>
    public class UsSelectIFForUniqueProductsRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return this.GetNextViewModelNameBaseCore("CLSConnectionViewModel", "InductionLocationServiceViewModel");
        }

        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            // Arm64 reuses the x86/x64 route unchanged.
            return this.GetNextVmNameForx86x64UserSetupHelperExecuted();
        }

        internal override string GetNextViewModelNameBase()
        {
            return this.GetNextViewModelNameBaseCore("UsCLSConnectionViewModel", "UsInductionLocationServiceWithoutDesktopViewModel");
        }

        /// <summary>
        /// This operation returns next screen name information.
        /// </summary>
        private string GetNextViewModelNameBaseCore(string clsConnectionVMName, string inductionLocationVMName)
        {
            // Read once before the switch because both the Wi-Fi and the wired branches use it; it
            // is null when the result is not an object array.
            var processResults = LastProcess?.ProcessResult as object[];
            switch (LastCommand?.CommandName)
            {
                // USBSetup
                case "InnerGotoNextCommand":
                    return "UsConnectionCheckForUSBPrinterViewModel";

                case "InnerGotoCheckRouterCommand":
                    return "WirelessRouterCheckViewModel";

                case "SelectWifiIfInnerCommand":
                    var isWirelessPrinter = processResults?[0] as bool?;
                    var doesConnectMethodContainWifiinfrastructure = processResults?[1] as bool?;
                    var connectionMethodResult = processResults?[3] as AppCLSInductionResult?;
                    var isConnected = processResults?[4] as bool?;
                    var doesPrinterOwnerAccountHasLogin = processResults?[5] as bool?;
                    var isConnectEncryptionKeyChecked = processResults?[6] as bool?;
                    var nicWifiState = processResults?[7] as WifiNicState?;
                    // The order of checks matters: a connect method with infrastructure Wi-Fi wins
                    // over the wireless-printer flag, which in turn wins over the NIC and
                    // induction checks.
                    if (doesConnectMethodContainWifiinfrastructure != null && doesConnectMethodContainWifiinfrastructure.Value)
                    {
                        // A checked encryption key picks the wireless direct selection; otherwise
                        // the wireless selection is used.
                        if (isConnectEncryptionKeyChecked != null && isConnectEncryptionKeyChecked.Value)
                        {
                            return "SelectIFForWirelessDirectViewModel";
                        }
                        else
                        {
                            return "SelectIFForWirelessViewModel";
                        }
                    }
                    else if (isWirelessPrinter != null && isWirelessPrinter.Value)
                    {
                        return "UsConnectionCheckForNWPrinterViewModel";
                    }
                    else
                    {
                       
                        // A NIC state other than disabled in Windows, or a missing one, sends the
                        // user to the router check.
                        if (nicWifiState != WifiNicState.DisabledInWindows)
                        {
                            return "WirelessRouterCheckViewModel";
                        }

                        if (connectionMethodResult == AppCLSInductionResult.ExecuteQuickSetup)
                        {
                            // Connected without login returns the manual WebTRL screen explicitly
                            // here, which is the same screen the fallback below would give.
                            if (isConnected != null && isConnected.Value)
                            {
                                if (doesPrinterOwnerAccountHasLogin != null && doesPrinterOwnerAccountHasLogin.Value)
                                {
                                    return inductionLocationVMName;
                                }
                                else
                                {
                                    return "WebTRLManualWithBackButtonViewModel";
                                }
                            }
                            else
                            {
                                return "WCKeyCheckViewModel";
                            }
                        }
                        else if (connectionMethodResult == AppCLSInductionResult.UnsupportNic)
                        {
                            // Unsupported NIC needs both flags true; anything else falls to the
                            // manual WebTRL screen below.
                            if (isConnected != null && isConnected.Value && doesPrinterOwnerAccountHasLogin != null && doesPrinterOwnerAccountHasLogin.Value)
                            {
                                return inductionLocationVMName;
                            }
                        }

                        return "WebTRLManualWithBackButtonViewModel";
                    }

                // 有線LANSetup
                case "SelectWiredIfInnerCommand":
                    // Without a result array the wired route goes straight to the wired WebTRL
                    // screen.
                    if (processResults != null)
                    {
                        // Slot 2 is cast directly, so it must hold a boolean whenever the array
                        // exists; true routes to the network printer connection check.
                        var isWirelessNicInstalledResult = (bool)processResults[2];
                        if (isWirelessNicInstalledResult)
                        {
                            return "UsConnectionCheckForNWPrinterViewModel";
                        }
                    }

                    return "WebTRLWiredViewModel";

                // Connect
                case "ConnectCommand":
                    // Returns whichever CLS connection name the calling hook supplied.
                    return clsConnectionVMName;

            }

            // Unknown or missing command names return null.
            return null;
        }
    }
}
