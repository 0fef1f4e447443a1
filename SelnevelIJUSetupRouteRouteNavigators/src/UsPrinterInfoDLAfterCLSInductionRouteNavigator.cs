/*
 * Fixed routes after the printer info download that follows CLS induction. The base override goes
 * to UsCLSConnectionViewModel, and the x86/x64 override, which the Arm64 override reuses, goes to
 * CLSConnectionViewModel. No command or process result is read.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Commands;
using Selnevel.IJ.MSetup.WPF.ViewModel.Commands;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// プリンター情報ダウンロード(開梱組立誘導のものと共用)の遷移クラス
    /// </summary>
    public class UsPrinterInfoDLAfterCLSInductionRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return "CLSConnectionViewModel";
        }

        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            return GetNextVmNameForx86x64UserSetupHelperExecuted();
        }

        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            return "UsCLSConnectionViewModel";
        }
    }     
}
