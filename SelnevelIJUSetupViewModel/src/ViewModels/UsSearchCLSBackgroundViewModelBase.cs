/*
 * Shared base for the CLS search screens. It repeatedly asks the connection use case to detect a
 * specific CLS printer, then routes the user onward depending on whether that printer is an EP
 * model. DetectSpecificClsPrinter stores each detection result in DetectedClsPrinter, which
 * SetTargetAndConnectCommand later reads to choose the target printer. The alternative-method
 * command and the back step both cancel the startup token, and the detection loop returns Cancel
 * once IsStartupCancelledOrDisposed reports true. For EP printers, support for EP master setup
 * decides between the inner connect command and an unsupported-setup message box.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.USetup.ViewModel.Properties;

    /// <summary>
    /// 検索画面(CLS用共通画面)で使用するViewModelの基底クラス
    /// </summary>
    public abstract class UsSearchCLSBackgroundViewModelBase : USetupViewModelBase<SearchCLSBackgroundViewModelBase>
    {
        /// <summary>
        /// USetup用のMyPreparation機能に関するロジック
        /// </summary>
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsSearchCLSBackgroundViewModelBase" /> class.
        /// 検索画面(CLS用共通画面)で使用するViewModelの基底クラスを初期化します
        /// </summary>
        /// <param name="objectArgs"> ViewModelインスタンス生成時に引数が渡される場合、第2引数以降に値を設定してください </param>
        public UsSearchCLSBackgroundViewModelBase(params object[] objectArgs) : base(objectArgs, SkipBackState.Normal)
        {
            // Exposed to subclasses through the protected property, and used by the command
            // handlers and the detection loop.
            this.UsConnectionUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();
            this.usMyPreparationUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // 保持していたプリンターの型宣言をUSのものに変更する
            this.SetTargetAndConnectCommand = this.RegisterCommand(
                () =>
                {
                    // EP printers send a GA event and return in both sub-branches, so only non-EP
                    // printers reach the target assignment and GoToNext below.
                    if ((this.DetectedClsPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
                    {
                        // GA送信 - EPプリンター検出
                        CrossModelHandler.CollectAndSendGaEvent(MSetup.WPF.ViewModel.Properties.ViewModelConstants.Eventname_ep_printer_detect);
                        if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                        {
                            // CLSで検出したIFのプリンターを接続に使う
                            this.UsConnectionUseCase.TargetPrinter = this.DetectedClsPrinter;
                            // Runs the inner forward command, whose handler is just GoToNext,
                            // after the target has been set.
                            this.InnerEPConnectCommand.Execute();
                            return;
                        }
                        else
                        {
                            // On this path TargetPrinter is left unchanged.
                            this.InnerShowUnSupportedEPSetupMessageBoxCommand.Execute();
                            return;
                        }
                    }

                    // CLSで検出したIFのプリンターを接続に使う
                    this.UsConnectionUseCase.TargetPrinter = this.DetectedClsPrinter;

                    // EP機でない場合次の画面へ遷移
                    this.GoToNext();
                },
                ViewCommandType.Forward);

            // Its handler only advances to the next screen, so the caller must set the target
            // printer first.
            this.InnerEPConnectCommand = this.RegisterInnerCommand(() => this.GoToNext(), ViewCommandType.Forward);

            this.InnerShowUnSupportedEPSetupMessageBoxCommand = this.RegisterInnerCommand(
                () =>
                {
                    // Only an OK result moves on to the browser-and-close command, and any other
                    // result leaves the screen as it is.
                    var result = this.ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup);
                    if (result == MessageBoxReturnType.OK)
                    {
                        this.InnerSelectOKUnsupportedEPSetupCommand.Execute();
                    }
                },
                ViewCommandType.Show,
                false);

            this.InnerSelectOKUnsupportedEPSetupCommand = this.RegisterInnerCommand(
                () =>
                {
                    // Opens the unsupported-OS web page and then closes the window, which ends the
                    // setup from this screen.
                    this.UsConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                    this.CloseWindow();
                },
                ViewCommandType.Special);

            this.AlternativeMethodCommand = this.RegisterCommand(
                () =>
                {
                    // Cancelling first lets the detection loop see the cancellation at its next
                    // check, and the null-conditional skips this when no token exists.
                    this.OnStartupCancelToken?.Cancel();
                    this.GoToNext();
                },
                ViewCommandType.Forward);

            // 検出処理キャンセル&戻る
            this.PreBackProcess = () =>
            {
                // The back step always reports Cancel, after asking the detection loop to stop.
                this.OnStartupCancelToken?.Cancel();
                return ViewProcessResult.Cancel;
            };
        }

        /// <summary>
        /// Gets or sets a value indicating whether if Messagebox showed.
        /// </summary>
        public bool IsMessageboxShow
        {
            get => this.SyncPropertyGet<bool>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets 別方法ではじめるコマンド
        /// </summary>
        public CommandExecutor AlternativeMethodCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets CLSで見つけた対象プリンタ名
        /// </summary>
        public string TargetClsPrinterName => this.SyncPropertyGet<string>();

        /// <summary>
        /// Gets ターゲットのシリアルナンバー
        /// </summary>
        public string TargetClsSerialNum => this.SyncPropertyGet<string>();

        /// <summary>
        /// Gets プリンターSSID
        /// </summary>
        public string TargetSsidName => this.SyncPropertyGet<string>();

        /// <summary>
        /// Gets or protected set to CLSで見つけたサポートプリンター
        /// </summary>
        public IMSetupPrinter DetectedClsPrinter
        {
            // Overwritten on every detection attempt, so it holds the latest result.
            get => this.SyncPropertyGet<IMSetupPrinter>();
            protected set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets 対象プリンター設定後、MSへの切替コマンド
        /// </summary>
        public CommandExecutor SetTargetAndConnectCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets プリンター再接続コマンド
        /// </summary>
        public CommandExecutor ConnectCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets 他のプリンター接続コマンド
        /// </summary>
        public CommandExecutor ConnectOtherPrinterCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets ポップアップ内で他のプリンター接続コマンド
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets ポップアップ内でマニュアル表示コマンド
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets サポートプリンター個別検出キャンセルポップアップ表示コマンド
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets EPプリンター接続時の次画面遷移コマンド
        /// </summary>
        public CommandExecutor InnerEPConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets EPマスターセットアップ非対応メッセージ表示コマンド
        /// </summary>
        public CommandExecutor InnerShowUnSupportedEPSetupMessageBoxCommand { get; set; }

        /// <summary>
        /// Gets or sets EPマスターセットアップ非対応メッセージでOK選択時のコマンド
        /// </summary>
        public CommandExecutor InnerSelectOKUnsupportedEPSetupCommand { get; set; }

        /// <summary>
        /// Gets プリンターがCLSとして検出され処理が継続できるか
        /// </summary>
        private bool IsDetectedSupportClsPrinter => this.DetectedClsPrinter != null;

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            // Calls the wrapped MS view model's handler directly rather than
            // base.OnNavigatedAsync.
            await base.BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Gets USetup専用プリンター接続ユースケース
        /// Usecase層経由で各種処理処理が接続できます
        /// </summary>
        protected IUSetupConnectionUseCase UsConnectionUseCase { get; }

        /// <summary>
        /// IFに対して、プリンターがCLSプリンターとして検出
        /// 検出できなかった場合は、MSの検索方法案内へ遷移
        /// 検出できた場合は案内したプリンターへ接続コマンドを実施
        /// </summary>
        /// <returns>処理結果</returns>
        protected ViewProcessResult DetectSpecificClsPrinter()
        {
            // Retries detection until a qualifying printer is found or startup is cancelled or
            // disposed. There is no attempt limit, and each failed attempt blocks the calling
            // thread for one second before the next.
            while (true)
            {
                // プログレスバー/時計表示
                this.DetectedClsPrinter = this.UsConnectionUseCase.DetectSpecificClsPrinter(this.OnStartupCancelToken);

                // A printer qualifies if it was detected and is either EP, which skips the
                // induction check through short-circuit evaluation, or the CLS induction after
                // interface selection returns Success. Example: a detected IJ printer with a
                // non-Success induction result does not break the loop and is retried after the
                // pause.
                if (this.IsDetectedSupportClsPrinter
                    && ((this.DetectedClsPrinter as IUSetupPrinter).PrinterType == PrinterType.EP
                        || this.UsConnectionUseCase.IsInductionToCLSAfterSelectIF() == MSetup.WPF.ViewModel.Properties.AppCLSInductionResult.Success))
                {
                    break;
                }

                // The cancel check runs only after a failed attempt, so a qualifying printer found
                // after cancellation still breaks the loop.
                if (this.IsStartupCancelledOrDisposed())
                {
                    // 戻るボタン押下
                    return ViewProcessResult.Cancel;
                }

                // 勝手にIFで接続されたら最初から010にする為の待機時間
                System.Threading.Thread.Sleep(1000);
            }

            if (this.DetectedClsPrinter != null)
            {
                // NO_OP is returned once a qualifying printer is stored in DetectedClsPrinter.
                return ViewProcessResult.NO_OP;
            }
            else
            {
                return ViewProcessResult.RetryOrNoOp;
            }
        }
    }
}
