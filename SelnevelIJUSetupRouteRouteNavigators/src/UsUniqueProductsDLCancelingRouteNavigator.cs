using Selnevel.IJ.USetup.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Selnevel UniqueProductsDL Canceling navigator class
    /// </summary>
    public class UsUniqueProductsDLCancelingRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelNameBase()
        {
            // After the canceling screen, the route always goes back to the download screen.
            return "UsUniqueProductsDLViewModel";
        }
    }
}
