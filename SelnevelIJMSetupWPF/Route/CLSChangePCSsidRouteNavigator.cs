using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-7-13".
    /// </summary>
    public class CLSChangePCSsidRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (LastCommand?.CommandName)
            {
                // Yes: the PC joined the network the printer was set to, or goes back to its own.
                case "DefaultNextButtonCommand":
                    return ViewProcessResult.Success.Equals(LastProcess?.ProcessResult) ? "CLSSearchPrinterAfterChangePCSsidViewModel" : "CLSReturnPCSsidViewModel";

                // No: the PC keeps its network.
                case "DefaultBackButtonCommand":
                    return "CLSFailViewModel";
            }

            return null;
        }
    }
}
