/*
 * Wraps the printer-info download screen and reruns that screen's own startup process through this
 * class's StartupProcess, keeping the last result in a field. The error-popup, retry and interrupt
 * commands are registered at construction. Retry hides the current popup, awaits a new startup
 * run, and then lets the wrapped view model decide whether a popup is needed again. Navigation is
 * forwarded unchanged to the wrapped view model.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
    using Selnevel.IJ.USetup.ViewModel.Properties;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// PrinterInfoDLダウンロード画面のViewModel
    /// </summary>
    public class UsPrinterInfoDLViewModel : USetupViewModelBase<PrinterInfoDLViewModel>
    {
        /// <summary>
        /// Holds the result of the most recent startup run, which is also what StartupProcess
        /// returns; it is overwritten on each run, including each retry.
        /// </summary>
        private ViewProcessResult downloadAgainResult;

        /// <summary>
        /// USetupのPrinterInfoDLのViewModel
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        public UsPrinterInfoDLViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            // The wrapped model's startup delegate is copied into a local when the constructor
            // runs, so later replacement of BaseMsViewModel.StartupProcess does not change what
            // this wrapper calls.
            var baseProcess = this.BaseMsViewModel.StartupProcess;
            this.StartupProcess = () =>
            {
                // A result that is not a ViewProcessResult, including null, becomes
                // default(ViewProcessResult); for example, a delegate returning true yields the
                // default value rather than an exception.
                this.downloadAgainResult = (baseProcess() as ViewProcessResult?) ?? default(ViewProcessResult);
                return this.downloadAgainResult;
            };

            // Registered as a popup command, it shows the printer-info download error popup
            // through the USetup popup types.
            this.ShowErrorPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.PrinterInfoDownloadError);
            }, nameof(this.ShowErrorPopupCommand), ViewCommandType.ShowPopup);

            // The async lambda awaits the whole retry sequence, so the popup check in
            // RetryStartupAsync happens only after the new startup run has finished.
            this.RetryCommand = this.RegisterCommand(async () =>
            {
                await this.RetryStartupAsync().ConfigureAwait(false);
            }, nameof(this.RetryCommand), ViewCommandType.Retry);

            // Interrupts the setup through the base class, the same way as the other download
            // screens.
            this.InterruptSetupCommand = this.RegisterCommand(() =>
            {
                this.InterruptSetup();
            }, nameof(this.InterruptSetupCommand), ViewCommandType.Interrupt);
        }

        /// <summary>
        /// Gets or sets セットアップを中断させるコマンド
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets リトライを実行するコマンド
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets 再検索対象のプリンタの名称
        /// </summary>
        public string TargetPrinterName
        {
            get { return this.SyncPropertyGet<string>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets 再検索対象のプリンタのシリアル番号
        /// </summary>
        public string TargetSerialNum
        {
            get { return this.SyncPropertyGet<string>(); }
            set { this.SyncPropertySet(value); }
        }

        #pragma warning disable SA1305
        #pragma warning disable SA1310
        #pragma warning disable SA1649

        /// <summary>
        /// Gets or sets 無線接続状態で再検索を開始するコマンド
        /// </summary>
        public CommandExecutor ConnectByWirelessCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets USB接続状態で再検索を開始するコマンド
        /// </summary>
        public CommandExecutor ConnectByUSBCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets 有線接続状態で再検索を開始するコマンド
        /// </summary>
        public CommandExecutor ConnectByWiredCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets 別端末から接続する場合再検索を開始するコマンド
        /// </summary>
        public CommandExecutor OtherConnectIFCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets WEBマニュアルを起動するコマンド
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets エラー情報を記載したポップアップ表示するコマンド
        /// </summary>
        internal CommandExecutor ShowErrorPopupCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            // No extra work is added here; the wrapped view model handles navigation, including
            // any popup it shows.
            await this.BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// ダウンロードのリトライ実行と、結果に応じた処理を行う
        /// </summary>
        /// <returns>リトライ処理</returns>
        private async Task RetryStartupAsync()
        {
            // The existing popup, usually the error popup that offered the retry, is hidden before
            // the download is attempted again.
            this.HidePopupDialog();
            // The startup run is awaited through WaitForOnNavigatedAsync before the popup check
            // below, so that check runs only after this retry has completed.
            await ViewModelBase.WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
            this.ExecuteCommandAfterStartup();
        }

        /// <summary>
        /// 必要に応じてポップアップを表示する
        /// </summary>
        private void ExecuteCommandAfterStartup()
        {
            // The wrapped view model decides, from its own state after the retry, whether to show
            // a popup again.
            this.BaseMsViewModel.OnNavigateShowPopupIfNeeded();
        }
    }
}
