using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-1": the first error notice when an error stops the printer's setup, else
    /// what follows the setup.
    /// </summary>
    public class GetDeviceStatusFirstRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return true.Equals(LastProcess?.ProcessResult) ? "ArrivalErrorNotifyFirstViewModel" : "GetDeviceStatusForAutoRomUpdateViewModel";
        }
    }
}
