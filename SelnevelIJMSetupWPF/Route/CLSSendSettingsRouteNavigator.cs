using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: wrapped by UsCLSSendSettingsRouteNavigator ("2-7-5") and CLSSendSettingsForNonAdminUserRouteNavigator ("2-7u-9").
    /// </summary>
    public class CLSSendSettingsRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            // The first element of the startup's result is the result of the sending.
            return ViewProcessResult.Success.Equals((LastProcess?.ProcessResult as object[])?.ElementAtOrDefault(0)) ? "SearchPrinterAfterCLSViewModel" : "CLSFailViewModel";
        }
    }
}
