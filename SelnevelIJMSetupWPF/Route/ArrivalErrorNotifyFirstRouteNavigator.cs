using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-2": the second error notice when the error is still there, else what follows
    /// the setup.
    /// </summary>
    public class ArrivalErrorNotifyFirstRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return true.Equals(LastProcess?.ProcessResult) ? "ArrivalErrorNotifySecondViewModel" : "GetDeviceStatusForAutoRomUpdateViewModel";
        }
    }
}
