/*
 * Maps the command that closed the CLS connection screen to the next screen. A password success,
 * or an automatic advance with a Success result, goes on to sending settings on the non-admin
 * path. A password failure, or a non-Success advance, goes to the CLS failure screen. Both
 * other-selection commands go to the disconnect screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.Route;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// US用リモートUI用のCLS通信の遷移クラス
    /// </summary>
    public class UsCLSConnectionRouteNavigator 
        : USetupRouteNavigatorBase<CLSConnectionRouteNavigator>
    {
        /// <summary>
        /// 次に遷移するViewModel名
        /// 初期化時は要素は入っていない
        /// </summary>
        /// <returns>Viewmodel名</returns>
        internal override string GetNextViewModelNameBase()
        {
            switch (LastCommand.CommandName)
            {
                // 自動で一つ進む場合
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.AutoNavigateCommand):
                    // The process result is cast directly to ViewProcessResult, so this branch
                    // expects the result to hold that enum.
                    if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
                    {
                        return "CLSSendSettingsForNonAdminUserViewModel";
                    }
                    else
                    {
                        return "CLSFailViewModel";
                    }

                // プリンターへの接続(パスワード入力)が成功した場合
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.InnerGotoNextCommand):
                    return "CLSSendSettingsForNonAdminUserViewModel";

                // プリンターへの接続(パスワード入力)に失敗した場合
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.InnerGotoClsFailCommand):
                    return "CLSFailViewModel";

                // その他プリンターを選択した場合
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.OtherSelectionButtonCommand):

                // プリンターへの接続(パスワード入力)の[キャンセル]をクリックした場合
                case nameof(Selnevel.IJ.Common.ViewModel.Commands.InputPasswordOtherSelectionButtonCommand):
                    return "CLSDisconnectViewModel";
            }
            // Unlisted commands get null.
            return null;
        }
    }
}
