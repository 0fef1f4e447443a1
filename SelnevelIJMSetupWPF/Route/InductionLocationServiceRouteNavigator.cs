using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows "2-5-12" and "2-5u-3": after Next, the cableless setup of the same kind (the
    /// desktop one after "2-5-12", the USetup one after "2-5u-3"); after the other connection command, the choice
    /// of connection for the target printer when it is known (the startup's result), else the common one.
    /// </summary>
    public class InductionLocationServiceRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                case "InnerNextLocationServiceOnCommand":
                case "InnerNextLocationServiceOffCommand":
                    return ActivityHistory.LastAsClone?.ViewModelName == nameof(InductionLocationServiceViewModel) ? "CLSConnectionViewModel" : "UsCLSConnectionViewModel";
                case "OtherConnectIFCommand":
                    return (LastProcess?.ProcessResult as bool?) == true ? "SelectIFForUniqueProductsViewModel" : "SelectIFForCommonProductsViewModel";
            }

            return null;
        }
    }
}
