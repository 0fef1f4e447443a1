using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-4-5": the guided setup.
    /// </summary>
    public class SmartGSStarterRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "SmartGSViewModel";
        }
    }
}
