using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-8-4" and "2-8-5". After Next, the printer set up by the manual
    /// is looked for on the wireless LAN: the known one by itself, else all, for the user to choose.
    /// </summary>
    public class WebTRLManualRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            if (LastCommand?.CommandName != "DefaultNextButtonCommand")
            {
                return null;
            }

            return LastProcess?.ProcessResult as bool? == true ? "SearchTargetWirelessPrinterViewModel" : "SearchWirelessPrinterViewModel";
        }
    }
}
