using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-17".
    /// </summary>
    public class CLSConnectWithWifiProfileRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return ViewProcessResult.Success.Equals(LastProcess?.ProcessResult) ? "CLSConnectionSuccessViewModel" : "CLSReturnPCSsidViewModel";
        }
    }
}
