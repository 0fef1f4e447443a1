using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsGetDeviceStatusForAutoRomUpdateRouteNavigator ("3-5-6").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class GetDeviceStatusForAutoRomUpdateRouteNavigator : RouteNavigatorBase
    {
    }
}
