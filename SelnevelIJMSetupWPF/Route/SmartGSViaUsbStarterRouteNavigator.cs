using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-12-3": the guided setup over USB.
    /// </summary>
    public class SmartGSViaUsbStarterRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "SmartGSViaUsbViewModel";
        }
    }
}
