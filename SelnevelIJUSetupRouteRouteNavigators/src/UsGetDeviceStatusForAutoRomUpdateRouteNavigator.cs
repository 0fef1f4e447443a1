/*
 * Routes after the device status check for auto ROM update; only the auto-navigate command is
 * handled, and it reads three flags from the last process's object-array result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 完了画面の遷移を定義します。
    /// </summary>
    public class UsGetDeviceStatusForAutoRomUpdateRouteNavigator : USetupRouteNavigatorBase<GetDeviceStatusForAutoRomUpdateRouteNavigator>
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                case "AutoNavigateCommand":

                    var results = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                    // Slots 0, 1 and 2 hold the ROM update disabled, reimage completed and
                    // alignment guide flags; a missing array or a non-boolean entry counts as
                    // false.
                    var isSetupRomUpdateDisabled = (results?[0] as bool?) ?? false;
                    var isReimageWorkCompleted = (results?[1] as bool?) ?? false;
                    var shouldAlignmentGuideBeDisplayed = (results?[2] as bool?) ?? false;

                    // Example: flags true, true, true pick the not-set screen, because this check
                    // comes before the alignment guide check.
                    if (isSetupRomUpdateDisabled && isReimageWorkCompleted)
                    {
                        return "AutoRomUpdateNotSetViewModel";
                    }
                    else if (shouldAlignmentGuideBeDisplayed)
                    {
                        return "HeadAlignmentGuideViewModel";
                    }

                    return "UsFinishSetupViewModel";
            }

            // Any other command name returns null.
            return null;
        }
    }
}
