namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
    using Selnevel.IJ.USetup.ViewModel.Properties;

    /// <summary>
    /// 共通ダウンロードキャンセル画面のViewModel
    /// </summary>
    public class UsCommonProductsDLCancelingViewModel : USetupViewModelBase<CommonProductsDLCancelingViewModel>
    {
        /// <summary>
        /// 各ユースケースの初期化
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        public UsCommonProductsDLCancelingViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            // Shows the popup for a cancelled common download; the user then chooses retry or
            // interrupt from it.
            this.ShowCanceledPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.CommonDownloadCancel);
            }, nameof(this.ShowCanceledPopupCommand), ViewCommandType.ShowPopup);

            // On this screen a retry does not restart the download here; it moves to the next
            // screen, which does the download again.
            this.RetryCommand = this.RegisterCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.RetryCommand), ViewCommandType.Next);

            // Interrupting the setup ends the whole wizard, not just this download.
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
        /// 次の画面へ遷移するコマンドを実行する
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets ポップアップ表示を実行するコマンド
        /// </summary>
        internal CommandExecutor ShowCanceledPopupCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// The wrapped screen shows the cancel popup once it is navigated to.
        /// </summary>
        /// <returns>task</returns>
        public override async Task OnNavigatedAsync()
        {
            await this.BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }
    }
}
