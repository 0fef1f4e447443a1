/*
 * Routes from the wireless search success screen purely by the last command's name; three command
 * names lead somewhere.
 */
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// この画面の遷移を定義しています
    /// </summary>
    public class UsSearchWirelessPrinterSuccessRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                case "NextButtonCommand":
                    return "UsConnectionCheckForNWPrinterViewModel";

                case "OtherPrinterCommand":
                    // Choosing another printer reuses the search fail screen as its next step.
                    return "UsSearchWirelessPrinterFailViewModel";

                case "InnerEPDetectNextCommand":
                    return "EPMasterSetupDownloadViewModel";
            }

            // Unmatched names return null.
            return null;
        }
    }
}
