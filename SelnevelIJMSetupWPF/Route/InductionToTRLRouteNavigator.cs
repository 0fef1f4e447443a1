using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows the screens that lead to the network manual when the printer was not found
    /// ("2-4-1", "2-4-2"; asked by UsInductionToTRLRouteNavigatorBase): Next leads to the manual for the screen's
    /// network (wired or Wi-Fi), the other connection command to the choice of connection.
    /// </summary>
    public class InductionToTRLRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                case "DefaultNextButtonCommand":
                    var screen = ActivityHistory.LastAsClone;
                    return (screen?.BaseViewModelName ?? screen?.ViewModelName) == nameof(SearchWiredPrinterFailViewModel) ? "WebTRLWiredViewModel" : "WebTRLManualViewModel";
                case "OtherConnectIFCommand":
                    return "SelectIFForCommonProductsViewModel";
            }

            return null;
        }
    }
}
