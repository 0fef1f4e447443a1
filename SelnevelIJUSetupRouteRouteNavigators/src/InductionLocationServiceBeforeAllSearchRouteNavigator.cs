/*
 * Routes from the location-service induction screen shown before the full search: a boxed true
 * leads to the CLS induction check, and anything else leads to the power supply check.
 */
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    public class InductionLocationServiceBeforeAllSearchRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {           
            var result = LastProcess?.ProcessResult;

            // A null or non-bool result counts as false.
            if (result is bool && (bool)result)
            {
                return "CheckCLSInductionViewModel";
            }
            else
            {
                return "UsCheckPowerSupplyViewModel";
            }
        }
    }
}
