/*
 * Routes from the wait-for-USB-connection screen by last command name; for the other-interface
 * command it looks up the pre-next process by name to choose between the unique and the common
 * products interface selection.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsWaitConnectUSBRouteNavigator.
    /// USセットアップ、USBデバイス認識画面のルートナビゲータクラス
    /// </summary>
    public class UsWaitConnectUSBRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                case "AutoNavigateCommand":
                    return "DetectUSBDeviceViewModel";

                case "OtherConnectIFCommand":
                    {
                        // FirstOrDefault returns null when no pre-next process was recorded.
                        var preNextProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreNextProcess");
                        // Only an explicit true picks the unique products selection; a missing
                        // process, a null result or a non-boolean result falls back to common
                        // products.
                        if ((preNextProcess?.ProcessResult as bool?) ?? false)
                        {
                            return "SelectIFForUniqueProductsViewModel";
                        }
                        else
                        {
                            return "SelectIFForCommonProductsViewModel";
                        }
                    }

                case "EPDetectAutoNavigateCommand":
                    return "EPMasterSetupDownloadViewModel";
            }

            return null;
        }
    }
}
