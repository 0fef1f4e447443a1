using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-5-2" by the connection chosen (wrapped by
    /// UsSelectIFForCommonProductsRouteNavigator, which routes Wi-Fi further by the startup's result).
    /// </summary>
    public class SelectIFForCommonProductsRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForUSBPrinterViewModel";
                case "SelectWifiIfInnerCommand":
                    return "WirelessRouterCheckViewModel";
                case "SelectWiredIfInnerCommand":
                    return "WebTRLWiredViewModel";
                case "IPSearchButtonCommand":
                    return "InputIPAddressViewModel";
            }

            return null;
        }
    }
}
