using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsCLSSendSettingsViaSelectSsidRouteNavigator ("2-7-19").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CLSSendSettingsViaSelectSsidRouteNavigator : RouteNavigatorBase
    {
    }
}
