using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Selnevel UniqueProductsDL navigator class
    /// </summary>
    public class UsUniqueProductsDLRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelNameBase()
        {
            var result = LastProcess?.ProcessResult;

            // The pattern match also covers a null or non-enum result. Such a result, like any
            // other value, leads to the canceling screen.
            if (result is ViewProcessResult resultAsEnum &&
                resultAsEnum == ViewProcessResult.Success)
            {
                return "GetDeviceCapabilityViewModel";
            }

            // Any outcome other than a finished download (a cancelled one) takes the cancel route.
            return "UsUniqueProductsDLCancelingViewModel";
        }
    }
}
