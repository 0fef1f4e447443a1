/*
 * Routes from the location service check using three booleans from the last process result. The
 * setup-helper overrides and the base override share GetNextViewModelNameBaseCore. They differ
 * only in the induction screen returned when the first two values are both true.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 位置情報サービスの有効化のチェック遷移クラス
    /// </summary>
    public class UsCheckLocationServiceRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextViewModelNameBaseCore("InductionLocationServiceBeforeAllSearchViewModel");
        }
        internal override string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            return GetNextVmNameForx86x64UserSetupHelperExecuted();
        }
        internal override string GetNextViewModelNameBase()
        {
            return GetNextViewModelNameBaseCore("InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel");
        }

        private string GetNextViewModelNameBaseCore(string inductionLSViewModelName)
        {
            object[] results;
            results = LastProcess?.ProcessResult as object[];
            // Entries that are not bool become null, and a null result array leaves all three
            // null, which ends in the power supply branch.
            var result1 = results?[0] as bool?;
            var result2 = results?[1] as bool?;
            var result3 = results?[2] as bool?;

            //遷移継続
            if (result1 == true && result2 == true)
            {
                return inductionLSViewModelName;
            }
            //位置情報設定画面起動してブレーカー誘導へ
            else if (result3 == true)
            {
                return "CheckCLSInductionViewModel";
            }
            //位置情報の設定をスキップしてブレーカー誘導へ
            else
            {
                return "UsCheckPowerSupplyViewModel";
            }
        }
    }
}
