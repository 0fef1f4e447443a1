/*
 * Routes from the wireless router check screen. The x86/x64 and Arm64 hooks pass one pair of CLS
 * connection and induction location screen names and the general hook another pair; the core
 * method branches on the last command name. The continue command reads induction result, connected
 * flag and owner login flag from slots 0 to 2 of the last process's object array, while the
 * other-interface command reads the result as a single boolean.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsWirelessRouterCheckRouteNavigator.
    /// USセットアップ、微無線LANルータ使用場所確認画面のルートナビゲータクラス
    /// </summary>
    public class UsWirelessRouterCheckRouteNavigator : USetupRouteNavigatorBase<WirelessRouterCheckRouteNavigator>
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return this.GetNextViewModelNameBaseCore("CLSConnectionViewModel", "InductionLocationServiceViewModel");
        }

        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            // Arm64 takes the x86/x64 route unchanged.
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
            // A null command name matches no case and yields null.
            var lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                // Add button on Add No  WAttachID screen(from imga2)
                case "ContinueCommand":
                    {
                        // A non-array result leaves all three values null, so continue then ends
                        // at the manual WebTRL screen with back button.
                        var results = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                        var preConnectMethodResult = results?[0] as AppCLSInductionResult?;
                        var isConnected = results?[1] as bool?;
                        var doesPrinterOwnerAccountHasLogin = results?[2] as bool?;

                        // Copied from SelectIFForCommonProductsRouteNavigator
                        if (preConnectMethodResult == AppCLSInductionResult.ExecuteQuickSetup)
                        {
                            // Example: quick setup, connected true and login false give the manual
                            // screen; connected false or null gives the WC key check.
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
                        else if (preConnectMethodResult == AppCLSInductionResult.UnsupportNic)
                        {
                            // Unsupported NIC reaches the induction location only when both flags
                            // are true.
                            if (isConnected != null && isConnected.Value && doesPrinterOwnerAccountHasLogin != null && doesPrinterOwnerAccountHasLogin.Value)
                            {
                                return inductionLocationVMName;
                            }
                            else
                            {
                                return "WebTRLManualWithBackButtonViewModel";
                            }
                        }
                    }

                    // Reached for any induction result other than quick setup or unsupported NIC,
                    // including null.
                    return "WebTRLManualWithBackButtonViewModel";

                // Other connect IF command clicked(from imga1)
                case "OtherConnectIFCommand":
                    // Here the result is cast straight to bool, so the last process must carry a
                    // boolean; true picks the unique products selection and false the common one.
                    if ((bool)ActivityHistory.LastProcessAsClone.ProcessResult)
                    {
                        return "SelectIFForUniqueProductsViewModel";
                    }
                    else
                    {
                        return "SelectIFForCommonProductsViewModel";
                    }

                // Connect command(from img03)
                case "ConnectCommand":
                    // Returns whichever CLS connection name the calling hook supplied.
                    return clsConnectionVMName;

                // Other connect, popup ip input in add page 
                case "OtherConnectIFInPopupCommand":
                    // The popup variant always goes to the unique products selection, with no
                    // result check.
                    return "SelectIFForUniqueProductsViewModel";
            }

            // Unmatched commands return null.
            return null;
        }
    }
}
