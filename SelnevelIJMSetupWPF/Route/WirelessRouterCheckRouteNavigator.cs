using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-5-14" (wrapped by UsWirelessRouterCheckRouteNavigator, which routes
    /// continue further by its result): cableless setup after continue or connect, the choice of connection after
    /// the other connection commands (for the target printer when it is known).
    /// </summary>
    public class WirelessRouterCheckRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                case "ContinueCommand":
                case "ConnectCommand":
                    return "CLSConnectionViewModel";
                case "OtherConnectIFCommand":
                    return (LastProcess?.ProcessResult as bool?) == true ? "SelectIFForUniqueProductsViewModel" : "SelectIFForCommonProductsViewModel";
                case "OtherConnectIFInPopupCommand":
                    return "SelectIFForUniqueProductsViewModel";
            }

            return null;
        }
    }
}
