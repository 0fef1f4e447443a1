/*
 * Backs the location-service guidance screen, which wraps the shared MS check view model. At
 * startup it gathers three flags from the connection use case and the stored settings: whether
 * location service is denied, whether the account is an admin account, and whether the CLS device
 * ID, last five serial digits and printer type are all set. After the base navigation handler
 * finishes, it fires the automatic navigation command.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
    using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.USetup.ViewModel.Properties;

    /// <summary>
    /// 位置情報の有効化誘導（One画面専用の画面）のViewModel
    /// </summary>
    public class UsCheckLocationServiceViewModel : USetupViewModelBase<CheckLocationServiceViewModel>
    {
        /// <summary>
        /// USetup専用プリンター接続ユースケース
        /// </summary>
        private readonly IUSetupConnectionUseCase usUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsCheckLocationServiceViewModel" /> class.
        /// 位置情報の有効化誘導（One画面専用の画面）のViewModelの基底クラスを初期化します
        /// </summary>
        /// <param name="objectArgs"> ViewModelインスタンス生成時に引数が渡される場合、第2引数以降に値を設定してください</param>
        public UsCheckLocationServiceViewModel(params object[] objectArgs) : base(objectArgs, SkipBackState.Normal, ExitButtonState.Disabled)
        {
            this.usUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();

            this.StartupProcess = () =>
            {
                var isDenied = this.usUseCase.IsDeniedLocationService();
                var isAdmin = this.usUseCase.IsAdminAccount();
                var isSearchStartingEnale = !string.IsNullOrWhiteSpace(USetupViewModelSettings.CLSDeviceID) && !string.IsNullOrWhiteSpace(USetupViewModelSettings.CLSLast5OfSerial) && USetupViewModelSettings.CLSPrinterType != PrinterType.Empty;
                // The array is positional: index 0 is the denial flag, 1 the admin flag and 2 the
                // search-ready flag.
                return new object[] { isDenied, isAdmin, isSearchStartingEnale };
            };
        }

        /// <summary>
        /// 画面遷移時のイベント to共通の有効化誘導へ
        /// -> 有効化誘導 or 検索＋自動遷移
        /// </summary>
        /// <returns>処理タスク</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Because of ConfigureAwait(false), this line may run off the original synchronization
            // context.
            this.AutoNavigateCommand.Execute();
        }
    }
}
