using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-10-1". A printer that answered on the network leads to the
    /// screen telling so; otherwise the screen stays (its popup searches again).
    /// </summary>
    public class ConnectionCheckForNWPrinterRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return ViewProcessResult.Success.Equals(LastProcess?.ProcessResult) ? "ConnectionCheckForNWPrinterSuccessViewModel" : null;
        }
    }
}
