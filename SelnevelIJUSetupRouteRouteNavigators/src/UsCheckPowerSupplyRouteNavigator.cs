/*
 * Routes from the power supply check: only when the cloned last process result is
 * WifiNicState.FixedModeSetupIntroduction3_2 does it go to the wireless NIC enable screen. Every
 * other result, including null or a non-WifiNicState value, leads to the full printer search.
 */
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// US用ブレーカー誘導(開梱・組立完了画面)の遷移クラス
    /// </summary>
    public class UsCheckPowerSupplyRouteNavigator
        : USetupRouteNavigatorBase<CheckPowerSupplyRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            WifiNicState? nicState = 
                ActivityHistory.LastProcessAsClone.ProcessResult as WifiNicState?;
            if (nicState == WifiNicState.FixedModeSetupIntroduction3_2)
            {
                return "WirelessNicEnableViewModel";
            }
            return "UsSearchFullPrinterViewModel";
        }
    }
}
