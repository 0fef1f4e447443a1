/*
 * Download screen for the common products, built on MSetup's CommonProductsDLViewModel: it reuses
 * that model's startup work and adds retry, cancel and interrupt commands. The constructor swaps
 * in a StartupProcess that resets progress, runs the inner model's original process and keeps the
 * result in downloadAgainResult. OnNavigatedAsync and the retry path then read that field to
 * either move on or show the CommonDownloadError popup, whose RetryCommand starts the cycle again.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.Threading.Tasks;


namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    public sealed class UsCommonProductsDLViewModel : USetupViewModelBase<MSetup.WPF.ViewModel.ViewModels.CommonProductsDLViewModel>
    {
        public UsCommonProductsDLViewModel(object[] objectArgs) :
            base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var usOnlineProcessUseCase = ExtractAppUseCase<IUSetupOnlineProcessUseCase>();

            // Captured before the assignment below because StartupProcess forwards to the inner
            // model. Reading it afterwards would return the new lambda, which would then call
            // itself.
            var msProcess = BaseMsViewModel.StartupProcess;
            StartupProcess = () =>
            {
                // Resetting first makes every run, including a retry, start its progress display
                // from zero with the marquee on. A return value that is not a ViewProcessResult
                // becomes the enum's zero value through GetValueOrDefault.
                ResetProperty();
                //MsStartUpProcess
                downloadAgainResult = (msProcess() as ViewProcessResult?).GetValueOrDefault();

                return downloadAgainResult;
            };
            //ShowErrorPopupCommand定義
            ShowErrorPopupCommand = RegisterCommand(() =>
            {
                ShowPopupDialog(USetupPopupType.CommonDownloadError);
            }, "ShowErrorPopupCommand", ViewCommandType.BackOff);
            //InnerShowErrorPopupCommand定義
            InnerShowErrorPopupCommand = RegisterInnerCommand(()=>
            {
                //StartupProcessStartup実行中にポップアップ表示ができない為、GotoNextCommandとBackCommandを復帰する前提でここに定義する。
                ShowPopupDialog(USetupPopupType.CommonDownloadError);
            },"InnerShowErrorPopupCommand",ViewCommandType.BackOff);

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

            CancelCommand = RegisterCommand(
                () =>
                {
                    
                    // Cancels only while the online use case reports work in progress; otherwise
                    // the command does nothing.
                    if (usOnlineProcessUseCase.IsProcessing)
                    {
                        OnStartupCancelToken?.Cancel();
                    }
                }, "CancelCommand", ViewCommandType.Interrupt);

        }

        // US::InterruptSetupCommand
        public CommandExecutor InterruptSetupCommand { get; set; }

        // Retry
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Held on this wrapper, unlike the unique-products screen, which forwards CancelCommand to
        /// its inner model.
        /// </summary>
        public CommandExecutor CancelCommand { get; set; }

        #region DependentProperty
        // MSetup::CommonProductsDLViewModelの同名プロパティを参照
        public bool IsMarquee
        {
            // MSetup::CommonProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<bool>();
            set => SyncPropertySet(value);
        }

        // MSetup::CommonProductsDLViewModelの同名プロパティを参照
        public int CurrentProcessCount
        {
            // MSetup::CommonProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<int>();
            set => SyncPropertySet(value);
        }

        // MSetup::CommonProductsDLViewModelの同名プロパティを参照
        public int TotalProcessCount
        {
            // MSetup::CommonProductsDLViewModelのプロパティを参照
            get => SyncPropertyGet<int>();
            set => SyncPropertySet(value);
        }
        #endregion

        /// <summary>
        /// Holds the last startup result. It is written by the StartupProcess lambda and read after
        /// navigation or a retry.
        /// </summary>
        private ViewProcessResult downloadAgainResult;

        // MSetup::CommonProductsDLViewModelの同名コマンドを上書き
        // 2015/08/28 重複メッセージ排除のため、カスタムコマンド化
        internal CommandExecutor ShowErrorPopupCommand
        {
            // Forwarded, so the constructor's assignment replaces the inner model's
            // ShowErrorPopupCommand with this screen's popup.
            get => SyncPropertyGet<CommandExecutor>();
            set => SyncPropertySet(value);
        }

        //7でポップアップ表示ができないためInner版で呼び出し
        internal CommandExecutor InnerShowErrorPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Checked first, so a cancelled download auto-navigates whatever downloadAgainResult
            // holds. After that, any result other than Abnormal also auto-navigates.
            if (OnStartupCancelToken?.IsCancellationRequested == true) //中止ボタンを押して来た場合は、Nextボタンに飛ばす
            {
                AutoNavigateCommand.Execute();
            }
            else if (downloadAgainResult.Equals(ViewProcessResult.Abnormal))
            {
                // ダウンロードエラーポップアップ
                ShowErrorPopupCommand.Execute();
            }
            else
            {
                // ダウンロード成功
                AutoNavigateCommand.Execute();
            }
        }

        private async Task RetryStartupAsync()
        {
            HidePopupDialog();
            //非同期待ちになると、リトライの処理次がページ遷移ボタンの多重クリックにかかる不具合を修正（バグ3124044）
            await WaitForOnNavigatedAsync(RunStartupProcessAsync()).ConfigureAwait(false);
            // Runs only after the rerun and its navigation wait complete, so downloadAgainResult
            // holds the new result.
            ExecuteCommandAfterStartup();
        }

        private void ExecuteCommandAfterStartup()
        {
            // This tests for Normal, whereas OnNavigatedAsync tests for Abnormal, so any other
            // value shows the popup here.
            if (downloadAgainResult.Equals(ViewProcessResult.Normal))
            {
                // ダウンロード成功
                InnerGotoNextCommand.Execute();
            }
            else
            {
                // ダウンロードエラーポップアップ
                //Stratup実行中にポップアップ表示できない為Inner版を呼び出し
                InnerShowErrorPopupCommand.Execute();
            }
        }

        /// <summary>
        /// Writes straight to the inner model instead of going through the forwarded properties;
        /// both paths reach the same values.
        /// </summary>
        private void ResetProperty()
        {
            BaseMsViewModel.CurrentProcessCount = 0;
            BaseMsViewModel.TotalProcessCount = 0;
            BaseMsViewModel.IsMarquee = true;
        }
    }
}
