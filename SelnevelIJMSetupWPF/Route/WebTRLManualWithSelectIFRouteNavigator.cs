using Selnevel.IJ.Common.ViewModel.Commands;

namespace Selnevel.IJ.MSetup.WPF.Route
{
    /// <summary>
    /// Names the screen that follows: the row of "2-8-8"; Next as on "2-8-4".
    /// </summary>
    public class WebTRLManualWithSelectIFRouteNavigator : WebTRLManualRouteNavigator
    {
        public override string GetNextViewModelName()
        {
            return LastCommand?.CommandName == nameof(OtherConnectIFCommand) ? "SelectIFForUniqueProductsViewModel" : base.GetNextViewModelName();
        }
    }
}
