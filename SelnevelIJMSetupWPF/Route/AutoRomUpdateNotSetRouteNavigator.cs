using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "3-5-7": the screen that sets the firmware update as chosen.
    /// </summary>
    public class AutoRomUpdateNotSetRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                case "SetEnableCommand":
                    return "AutoRomUpdateSetEnableViewModel";
                case "SetDisableCommand":
                    return "AutoRomUpdateSetDisableViewModel";
                default:
                    return null;
            }
        }
    }
}
