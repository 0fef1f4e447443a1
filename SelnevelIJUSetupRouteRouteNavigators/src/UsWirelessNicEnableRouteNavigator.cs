/*
 * After the wireless NIC enable screen, the general hook moves on to the full printer search with
 * no conditions, and the empty public constructor does no setup.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class UsWirelessNicEnableRouteNavigator : USetupRouteNavigatorBase<WirelessNicEnableRouteNavigator>
    {
        public UsWirelessNicEnableRouteNavigator()
        {
        }
    
        internal override string GetNextViewModelNameBase()
        {
            return "UsSearchFullPrinterViewModel";
        }

    }
}
