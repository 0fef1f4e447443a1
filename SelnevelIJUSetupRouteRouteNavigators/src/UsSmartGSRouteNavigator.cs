using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.Route;
using System.Linq;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Selnevel SmartGS navigator class
    /// </summary>
    public class UsSmartGSRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            // Only auto-navigation routes on the process result. Any other command falls through
            // and returns null.
            if (LastCommand.CommandName == "AutoNavigateCommand")
            {
                // The result is treated as the set of driver-install steps the process reported.
                var result = LastProcess?.ProcessResult as object[] ?? new object[0];

                // If the SetupHelper is executed without administrator privileges
                if (result.Contains(DriverInstallProcessStep.SetPnPFlags) ||
                    result.Contains(DriverInstallProcessStep.AddDriverPackages))
                {
                    return "UsDriverInstallViewModel";
                }

                // If the SetupHelper is executed with administrator privileges
                if (result.Contains(DriverInstallProcessStep.UpdateDevice))
                {
                    return "SearchPrinterAfterDriverInstallViewModel";
                }

                // The checks are ordered, so the first match wins when several steps are present.
                // For example, a result holding UpdateDevice and StartAssociated goes to the
                // printer search.
                if (result.Contains(DriverInstallProcessStep.StartAssociated))
                {
                    return "UsQueueCreatingViewModel";
                }

                if (result.Contains(DriverInstallProcessStep.StartDeviceListChangeDetector))
                {
                    return "GetDeviceStatusFirstViewModel";
                }
            }

            // Null is returned for a non-auto command or when no listed step is present.
            return null;
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelNameBase()
        {
            return "OpenPrinterAndScannerViewModel";
        }
    }
}
