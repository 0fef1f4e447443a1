using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Commands;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-9" and "2-7-18".
    /// </summary>
    public class CLSFailRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            // With no last command, the switch matches nothing and null is returned.
            switch (LastCommand?.CommandName)
            {
                case "DefaultNextButtonCommand":
                    return "WebTRLManualViewModel";

                case nameof(OtherConnectIFCommand):
                    return "SelectIFForUniqueProductsViewModel";
            }

            // An unknown command or no command leaves the next screen unnamed (null).
            return null;
        }
    }
}
