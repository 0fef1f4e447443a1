/*
 * Routes after the SmartGS download: each hook passes a success and a failure screen name to one
 * helper, which picks between them from the last process's result.
 */
using System;
using Selnevel.IJ.USetup.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
// ReSharper disable once RedundantUsingDirective

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Class UsSmartGSDownloadRouteNavigator.
    /// USセットアップ、ダウンロード画面の遷移を定義するクラス
    /// </summary>
    public class UsSmartGSDownloadRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            return GetNextVmNameCore("UsSmartGSStarterViewModel", "UsDriverInstallViewModel");
        }

        internal override string GetNextViewModelNameBase()
        {
            return GetNextVmNameCore("SmartGSStarterViewModel", "OpenPrinterAndScannerViewModel");
        }

        private static string GetNextVmNameCore(string vmNameForSuccess, string vmNameForFail)
        {
            // Only a result equal to the Success value picks the success screen; a null process or
            // result makes the expression null, which the null-coalescing operator turns into
            // false.
            if(LastProcess?.ProcessResult?.Equals(ViewProcessResult.Success) ?? false)
            {
                return vmNameForSuccess;
            }
            else
            {
                return vmNameForFail;
            }
        }
    }
}
