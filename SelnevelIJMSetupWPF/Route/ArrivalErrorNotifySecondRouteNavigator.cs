using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-4": the printer asked again, with the notice's box ticked (true) or not.
    /// </summary>
    public class ArrivalErrorNotifySecondRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return true.Equals(LastProcess?.ProcessResult) ? "GetDeviceStatusAfterSecondCheckOnViewModel" : "GetDeviceStatusAfterSecondCheckOffViewModel";
        }
    }
}
