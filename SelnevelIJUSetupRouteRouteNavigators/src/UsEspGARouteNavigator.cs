/*
 * Picks the next view model name for two setup steps: one branches on the name of the last
 * recorded command, while the other returns a fixed name.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
	public class UsEspGARouteNavigator : USetupRouteNavigatorBase
	{
		internal override string GetNextViewModelNameBase()
		{
			// A missing last command, or any command name other than the two listed, yields null.
			return ActivityHistory.LastCommandAsClone?.CommandName switch
			{
				"AgreeCommand" => "UsEspInstallViewModel",
				"InnerCommandForSelectOk" => "UsEspInstallDisagreeViewModel",
				_ => null,
			};
		}
	}

	public class UsEspInstallDisagreeRouteNavigator : USetupRouteNavigatorBase
	{
		internal override string GetNextViewModelNameBase()
		{
			return "UsCheckPowerSupplyViewModel";
		}
	}
}
