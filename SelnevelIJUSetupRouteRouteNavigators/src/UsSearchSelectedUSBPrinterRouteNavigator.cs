/*
 * Routes from the selected USB printer search. EP detection goes straight to the EP master setup
 * download. Otherwise the StartupProcess result array decides between USB device detection and
 * waiting for a USB connection.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.Route;
using System.Linq;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// US用のUSBプリンター接続の遷移クラス
    /// </summary>
    public class UsSearchSelectedUSBPrinterRouteNavigator : USetupRouteNavigatorBase
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            if (LastCommand.CommandName == nameof(Selnevel.IJ.Common.ViewModel.Commands.EPDetectAutoNavigateCommand))
            {
                return "EPMasterSetupDownloadViewModel";
            }

            object[] results = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess").ProcessResult as object[];
            var result = results.First(res => res is bool);
            // Both a Success entry and a boxed true must appear; example: { Success, false } waits
            // for the USB connection.
            if (results.Contains(ViewProcessResult.Success) && results.Contains(true))
            {
                return "DetectUSBDeviceViewModel";
            }
            return "UsWaitConnectUSBViewModel";
        }
    }
}
