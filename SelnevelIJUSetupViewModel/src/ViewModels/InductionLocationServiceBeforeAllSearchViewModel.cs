/*
 * Backs the screen shown before the full printer search that asks the user to turn on location
 * services. The enable command marks the search-start button usable and asks the connection use
 * case to open the location service settings. The pre-next step lets the flow continue only when
 * the stored CLS device ID, the last five serial digits and the printer type are all set.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.USetup.ViewModel.Properties;

    /// <summary>
    /// 位置情報の有効化誘導（One画面専用の全検索前の画面）のViewModel
    /// </summary>
    public class InductionLocationServiceBeforeAllSearchViewModel : USetupViewModelBase
    {
        /// <summary>
        /// USetup専用プリンター接続ユースケース
        /// </summary>
        private readonly IUSetupConnectionUseCase usUseCase;

        /// <summary>
        /// 「検索開始」ボタン押下可否
        /// </summary>
        private bool isNextButtonEnable;

        /// <summary>
        /// Initializes a new instance of the <see cref="InductionLocationServiceBeforeAllSearchViewModel" /> class.
        /// 位置情報の有効化誘導（One画面専用の全検索前の画面）のViewModelの基底クラスを初期化します
        /// </summary>
        /// <param name="objectArgs"> ViewModelインスタンス生成時に引数が渡される場合、第2引数以降に値を設定してください</param>
        public InductionLocationServiceBeforeAllSearchViewModel(params object[] objectArgs) : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            // Taken once at construction, and both the command and the pre-next step below use
            // this instance.
            this.usUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();

            this.LocationServiceSettingCommand = this.RegisterCommand(
                () =>
                {
                    // The button becomes enabled as soon as the user presses enable, whether or
                    // not the settings are then changed.
                    this.IsNextButtonEnable = true;
                    this.usUseCase.OpenLocationService();
                },
                ViewCommandType.Un_requisite);

            // 次へ進む前の処理
            this.PreNextProcess = () =>
            {
                // The denial check runs first, but the step's return value depends only on the
                // three stored settings below.
                this.usUseCase.IsDeniedLocationService();

                // Example: a whitespace-only device ID, or a printer type of PrinterType.Empty,
                // makes this step return false.
                return !string.IsNullOrWhiteSpace(USetupViewModelSettings.CLSDeviceID) && !string.IsNullOrWhiteSpace(USetupViewModelSettings.CLSLast5OfSerial) && USetupViewModelSettings.CLSPrinterType != PrinterType.Empty;
            };
        }

        /// <summary>
        /// Gets or sets "検索開始"ボタンの有効状態
        /// </summary>
        public bool IsNextButtonEnable
        {
            get => this.isNextButtonEnable;
            set => this.SetViewStateProperty(ref this.isNextButtonEnable, value);
        }

        /// <summary>
        /// Gets or sets 「有効化」ボタン押下コマンド
        /// </summary>
        public CommandExecutor LocationServiceSettingCommand { get; set; }
    }
}
