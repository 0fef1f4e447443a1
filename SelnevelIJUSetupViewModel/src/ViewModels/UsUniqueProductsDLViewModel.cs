/*
 * Download screen for the product-specific packages, built on MSetup's UniqueProductsDLViewModel
 * in the same way as the common-products screen. A replacement StartupProcess resets progress,
 * runs the inner process and records its result. A retry reruns that process and either moves on
 * or shows the UniqueDownloadError popup. The progress and cancel members forward to the inner
 * model, and navigation on arrival is handed to the inner model's OnNavigatedAsync.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.Threading.Tasks;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    public class UsUniqueProductsDLViewModel : USetupViewModelBase<MSetup.WPF.ViewModel.ViewModels.UniqueProductsDLViewModel>
    {
        public UsUniqueProductsDLViewModel(object[] objectArgs) :
            base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            // Captured before StartupProcess is replaced, because that property forwards to the
            // inner model; this way the lambda calls the original process rather than itself.
            var msProcess = BaseMsViewModel.StartupProcess;
            StartupProcess = () =>
            {
                ResetProperty();
                //MsStartUpProcess
                downloadAgainResult = (msProcess() as ViewProcessResult?).GetValueOrDefault();

                // Only the retry path reads this stored result, since first arrival goes through
                // the inner model's navigation.
                return downloadAgainResult;

            };
            //2016/5/21 ユニークプロセスダウンロードエラーポップアップ
            //ShowErrorPopupCommand定義
            ShowErrorPopupCommand = RegisterCommand(() =>
            {
                ShowPopupDialog(USetupPopupType.UniqueDownloadError);
            }, "ShowErrorPopupCommand", ViewCommandType.BackOff);
            //InnerShowErrorPopupCommand定義
            InnerShowErrorPopupCommand = RegisterInnerCommand(() =>
            {
                //StartupProcess実行中にポップアップ表示ができない為、GotoNextCommandとBackCommandを復帰する前提でここに定義する。
                ShowPopupDialog(USetupPopupType.UniqueDownloadError);
            }, "InnerShowErrorPopupCommand", ViewCommandType.BackOff);

            //retry
            RetryCommand = RegisterCommand(
                async () =>
                {
                    await RetryStartupAsync().ConfigureAwait(false);
                }, "RetryCommand", ViewCommandType.AutoNavigate);

            //setup interrupt
            InterruptSetupCommand = RegisterCommand(
                () =>
                {
                    InterruptSetup();
                }, "InterruptSetupCommand");

        }

        // 道スもセットアップを中断
        public CommandExecutor InterruptSetupCommand { get; set; }

        // Retry
        public CommandExecutor RetryCommand { get; set; }

        #region DependentProperty
        // MSetup::UniqueProductsDLViewModelの同名プロパティを参照します
        public bool IsMarquee
        {
            // MSetup::UniqueProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<bool>();
            set => SyncPropertySet(value);
        }

        // MSetup::UniqueProductsDLViewModelの同名プロパティを参照
        public ulong ProgressBarNumerator
        {
            // MSetup::UniqueProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<ulong>();
            set => SyncPropertySet(value);
        }

        // MSetup::UniqueProductsDLViewModelの同名プロパティを参照
        public ulong ProgressBarDenominatorFor95Parcent
        {
            // MSetup::UniqueProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<ulong>();
            set => SyncPropertySet(value);
        }
        #endregion

        // MSetup::UniqueProductsDLViewModelの同名プロパティを参照する
        public CommandExecutor CancelCommand
        {
            // MSetup::UniqueProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<CommandExecutor>();
            // Forwarded, so this is the inner model's own CancelCommand, and this screen registers
            // none.
            set => SyncPropertySet(value);
        }

        private ViewProcessResult downloadAgainResult;

        // MSetup::UniqueProductsDLViewModelの同名コマンドを上書き
        // 2015/08/28 重複メッセージ排除のため、カスタムコマンド化
        internal CommandExecutor ShowErrorPopupCommand
        {
            // Forwarded, so the constructor's assignment replaces the inner model's
            // ShowErrorPopupCommand.
            get => SyncPropertyGet<CommandExecutor>();
            set => SyncPropertySet(value);
        }

        // 2016/5/21 ユニークプロビーダウンロードエラーポップアップ呼びだし用
        internal CommandExecutor InnerShowErrorPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            // Calls the inner model's OnNavigatedAsync in place of base.OnNavigatedAsync, so this
            // wrapper's base navigation logic does not run on arrival.
            await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }

        private async Task RetryStartupAsync()
        {
            HidePopupDialog();
            //非同期待ちになると、リトライの処理次がページ遷移ボタンの多重クリックにかかる不具合を修正（バグ3124044）
            await WaitForOnNavigatedAsync(RunStartupProcessAsync()).ConfigureAwait(false);
            // Runs after the rerun completes, so downloadAgainResult holds the new result.
            ExecuteCommandAfterStartup();
        }

        private void ExecuteCommandAfterStartup()
        {
            // Only Normal moves on; any other value, including Abnormal, shows the popup.
            if (downloadAgainResult.Equals(ViewProcessResult.Normal))
            {
                // ダウンロード成功
                InnerGotoNextCommand.Execute();
            }
            else
            {
                // ダウンロードエラーポップアップ
                InnerShowErrorPopupCommand.Execute();
            }
        }

        /// <summary>
        /// Zeroes both progress bar values directly on the inner model and turns the marquee on, so
        /// each run and each retry starts from an empty bar.
        /// </summary>
        private void ResetProperty()
        {
            BaseMsViewModel.ProgressBarDenominatorFor95Parcent = 0;
            BaseMsViewModel.ProgressBarNumerator = 0;
            BaseMsViewModel.IsMarquee = true;
        }
    }
}
