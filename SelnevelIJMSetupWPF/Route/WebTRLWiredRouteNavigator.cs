using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-8-6". After Next, the printer is looked for on the wired LAN:
    /// the known one by itself, else all, for the user to choose.
    /// </summary>
    public class WebTRLWiredRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            if (LastCommand?.CommandName != "DefaultNextButtonCommand")
            {
                return null;
            }

            return LastProcess?.ProcessResult as bool? == true ? "SearchTargetWiredPrinterViewModel" : "SearchWiredPrinterViewModel";
        }
    }
}
