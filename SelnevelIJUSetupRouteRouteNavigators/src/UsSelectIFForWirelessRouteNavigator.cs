/*
 * Routes from the wireless interface selection screen by last command name: the plain next command
 * and a wireless printer both go to the network printer connection check, and infrastructure on a
 * non-wireless printer goes to the router check.
 */
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSelectIFForWirelessRouteNavigator.
    /// USセットアップ、画面間の遷移制御を保持するクラスです。
    /// </summary>
    public class UsSelectIFForWirelessRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand?.CommandName)
            {
                case "InnerGotoNextCommand":
                    return "UsConnectionCheckForNWPrinterViewModel";

                // Infrastructure
                case "SelectInfraInnerCommand":
                    var processResults = LastProcess?.ProcessResult as object[];

                    // A missing array, a missing flag or a false flag all route to the router
                    // check.
                    var isWirelessPrinter = processResults?[0] as bool?;
                    if (isWirelessPrinter != null && isWirelessPrinter.Value)
                    {
                        return "UsConnectionCheckForNWPrinterViewModel";
                    }
                    else
                    {
                        return "WirelessRouterCheckViewModel";
                    }
            }

            // Other or missing commands return null.
            return null;
        }
    }
}
