using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-1-1" (wrapped by UsCheckPowerSupplyRouteNavigator, which routes by the same
    /// rule): the screen that asks to enable a Wi-Fi adapter when all are disabled, else the printer search.
    /// </summary>
    public class CheckPowerSupplyRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return (LastProcess?.ProcessResult as WifiNicState?) == WifiNicState.FixedModeSetupIntroduction3_2 ? "WirelessNicEnableViewModel" : "SearchFullPrinterViewModel";
        }
    }
}
