using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-5-6" (UsPrinterInfoDLAfterCLSInductionNoContinueViewModel).
    /// The user chose another connection than the cableless setup, so the choice of the model's connection
    /// follows the download.
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return "SelectIFForUniqueProductsViewModel";
        }
    }
}
