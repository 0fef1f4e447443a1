using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-12-4": the end of the guided setup over USB.
    /// </summary>
    public class SmartGSViaUsbRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "SmartGSViaUsbCompleteViewModel";
        }
    }
}
