using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-5" (box ticked): what follows the setup.
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOnRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "GetDeviceStatusForAutoRomUpdateViewModel";
        }
    }
}
