using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-6" in this layer (wrapped by UsGetDeviceStatusForAutoRomUpdateRouteNavigator):
    /// the firmware update question when it is still to be set on a printer whose setup is completed, else the
    /// head alignment guide when it is shown; null where the setup ends.
    /// </summary>
    public class GetDeviceStatusForAutoRomUpdateRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var results = LastProcess?.ProcessResult as object[];
            if (true.Equals(results?[0]) && true.Equals(results?[1]))
            {
                return "AutoRomUpdateNotSetViewModel";
            }

            return true.Equals(results?[2]) ? "HeadAlignmentGuideViewModel" : null;
        }
    }
}
