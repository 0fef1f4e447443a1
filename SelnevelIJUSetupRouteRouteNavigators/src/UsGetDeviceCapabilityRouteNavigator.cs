/*
 * Routes after the device capability step: both hooks share one helper that sends a true
 * last-process result to the SmartGS download and anything else to a screen name the hook
 * supplies.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.USetup.ViewModel;
// ReSharper disable once RedundantUsingDirective

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class UsGetDeviceCapabilityRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextVmNameCore("UsDriverInstallViewModel");
        }

        internal override string GetNextViewModelNameBase()
        {
            return GetNextVmNameCore("OpenPrinterAndScannerViewModel");
        }

        private static string GetNextVmNameCore(string vmNameForNotSupport)
        {
            // The "as bool?" conversion turns a missing process, a null result or a non-boolean
            // result into null, and GetValueOrDefault below then treats that as false.
            var result = ActivityHistory.LastProcessAsClone?.ProcessResult as bool?;
            if (result.GetValueOrDefault() == true)
            {
                return "SmartGSDownloadViewModel";
            }
            else
            {
                return vmNameForNotSupport;
            }
        }
    }
}
