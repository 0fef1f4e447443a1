using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-14".
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CLSSearchPrinterAfterChangePCSsidRouteNavigator : RouteNavigatorBase
    {
    }
}
