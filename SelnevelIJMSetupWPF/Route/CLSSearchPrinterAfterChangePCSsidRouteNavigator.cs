using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Commands;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-14".
    /// </summary>
    public class CLSSearchPrinterAfterChangePCSsidRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                case "ContinueCommand":
                    return "CLSConnectWithWifiProfileViewModel";

                // Going back by the user's choice, or the printer not found.
                case "ReturnToOriginalSsidCommand":
                case nameof(AutoNavigateCommand):
                    return "CLSReturnPCSsidViewModel";
            }

            return null;
        }
    }
}
