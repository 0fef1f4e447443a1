using Selnevel.IJ.USetup.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Selnevel SmartGS Starter SelectTarget navigator class
    /// </summary>
    public class UsSmartGSStarterRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelNameBase()
        {
            // This is a fixed route that does not depend on architecture, OS mode or the last
            // process.
            return "UsSmartGSViewModel";
        }
    }
}
