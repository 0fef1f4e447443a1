using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsCLSSendSettingsViaSelectSsidRouteNavigator ("2-7-19").
    /// </summary>
    public class CLSSendSettingsViaSelectSsidRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            // Success only when the result is an object array whose first element is Success. A
            // null, empty or other-typed result leads to CLSFailViewModel.
            return ViewProcessResult.Success.Equals((LastProcess?.ProcessResult as object[])?.ElementAtOrDefault(0)) ? "SearchPrinterAfterCLSViaSelectSsidViewModel" : "CLSFailViewModel";
        }
    }
}
