using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-5" (box unticked): the second error notice again while the error is there,
    /// else what follows the setup.
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOffRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return true.Equals(LastProcess?.ProcessResult) ? "ArrivalErrorNotifySecondViewModel" : "GetDeviceStatusForAutoRomUpdateViewModel";
        }
    }
}
