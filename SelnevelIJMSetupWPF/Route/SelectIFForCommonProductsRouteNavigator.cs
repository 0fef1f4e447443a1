using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsSelectIFForCommonProductsRouteNavigator ("2-5-2").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SelectIFForCommonProductsRouteNavigator : RouteNavigatorBase
    {
    }
}
