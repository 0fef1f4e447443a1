/*
 * Maps the command from the wired printer search success screen. Next goes to the network
 * connection check, and choosing another printer goes to the wired failure screen. An inner EP
 * detect goes to the EP master setup download, and any other command returns null.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Commands;
using Selnevel.IJ.MSetup.WPF.ViewModel.Commands;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// 対象プリンター検索(有線LAN)成功の遷移クラス
    /// </summary>
    public class UsSearchWiredPrinterSuccessRouteNavigator : USetupRouteNavigatorBase
    {
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                case nameof(NextButtonCommand):
                    return "UsConnectionCheckForNWPrinterViewModel";

                case nameof(OtherPrinterCommand):
                    return "UsSearchWiredPrinterFailViewModel";

                case nameof(InnerEPDetectNextCommand):
                    return "EPMasterSetupDownloadViewModel";
            }
            return null;
        }
    }
}
