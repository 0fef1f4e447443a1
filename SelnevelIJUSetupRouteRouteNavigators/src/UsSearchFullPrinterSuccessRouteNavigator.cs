/*
 * Routes from the full printer search success screen purely by the name of the last command,
 * mapping five known command names to fixed screens.
 */
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// This class defines the transition of this screen
    /// </summary>
    public class UsSearchFullPrinterSuccessRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                case "InnerGotoNextCommand":
                    return "UsPrinterInfoDLViewModel";
                case "OtherPrinterCommand":
                    return "SelectIFForCommonProductsViewModel";
                case "OtherConnectIFInPopupCommand":
                    // The in-popup variant of the other-interface command goes to the no-continue
                    // download screen, unlike the plain connect command below.
                    return "UsPrinterInfoDLAfterCLSInductionNoContinueViewModel";
                case "ConnectCommand":
                    return "UsPrinterInfoDLAfterCLSInductionViewModel";
                case "InnerEPDetectNextCommand":
                    return "EPMasterSetupDownloadViewModel";
                default:
                    // Unknown command names return null.
                    return null;

            }
        }
    }
}
