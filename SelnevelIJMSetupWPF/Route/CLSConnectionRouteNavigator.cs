using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Commands;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-1" (CLSConnectionViewModel); wrapped by UsCLSConnectionRouteNavigator.
    /// </summary>
    public class CLSConnectionRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                // The printer was not connected (or its access points not searched).
                case nameof(AutoNavigateCommand):
                    return ViewProcessResult.Success.Equals(LastProcess?.ProcessResult) ? "CLSSendSettingsViewModel" : "CLSFailViewModel";

                // The access point is connected: one the user chose from the printer's list goes by the
                // screens of the select-SSID branch.
                case nameof(InnerGotoNextCommand):
                    return ActivityHistory.LastAsClone.ExecutedCommandList.Exists(command => command.CommandName == "SelectSSIDNextButtonCommand")
                        ? "CLSSendSettingsViaSelectSsidViewModel" : "CLSSendSettingsViewModel";

                case nameof(InnerGotoClsFailCommand):
                    return "CLSFailViewModel";

                case nameof(OtherSelectionButtonCommand):
                    return "CLSDisconnectViewModel";
            }

            return null;
        }
    }
}
