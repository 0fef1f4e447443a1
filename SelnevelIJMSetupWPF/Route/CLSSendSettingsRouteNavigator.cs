using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsCLSSendSettingsRouteNavigator ("2-7-5") and CLSSendSettingsForNonAdminUserRouteNavigator ("2-7u-9").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CLSSendSettingsRouteNavigator : RouteNavigatorBase
    {
    }
}
