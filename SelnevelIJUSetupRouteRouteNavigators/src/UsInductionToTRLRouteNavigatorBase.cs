/*
 * Adds no routing of its own: the next screen after the US TRL induction screen is whatever
 * MsRouteNavigator.GetNextViewModelName returns.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// US用TRL有りの誘導画面の遷移クラス
    /// </summary>
    public class UsInductionToTRLRouteNavigatorBase : USetupRouteNavigatorBase<InductionToTRLRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return MsRouteNavigator.GetNextViewModelName();
        }
    }
}
