/*
 * Routes from the WC key check screen purely by last command name: yes leads to the push
 * instructions, no leads to the CLS WebTRL screen, and two commands return to the common or unique
 * products interface selection.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsWCKeyCheckRouteNavigator.
    /// USセットアップ、WebTRL CLSペア種別確認アドオン無線結果判定のルートナビゲータクラス
    /// </summary>
    public class UsWCKeyCheckRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                case "InnerGotoWCYesCommand":
                    return "UsWCKeyPushInstructionViewModel";

                case "InnerGotoWCNoCommand":
                    return "UsWebTRLCLSViewModel";

                case "InnerSelectIFForCommonProductsCommand":
                    return "SelectIFForCommonProductsViewModel";

                case "InnerSelectIFForUniqueProductsCommand":
                    return "SelectIFForUniqueProductsViewModel";
            }

            // Any other command name returns null.
            return null;
        }
    }
}
