using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsEspInstallRouteNavigator ("1-4-8"). The location service
    /// check follows the companion application's install, whatever its result.
    /// </summary>
    public class EspInstallRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "UsCheckLocationServiceViewModel";
        }
    }
}
