using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-6"; SearchPrinterAfterCLSForNonAdminUserRouteNavigator ("2-7u-10") asks it for the next screen.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SearchPrinterAfterCLSRouteNavigator : RouteNavigatorBase
    {
    }
}
