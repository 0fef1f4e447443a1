namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// 位置情報の有効化誘導（One画面専用の全検索前の画面）のViewModel
    /// </summary>
    public class InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel : InductionLocationServiceBeforeAllSearchViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel" /> class.
        /// 位置情報の有効化誘導（One画面専用の全検索前の画面）のViewModelの基底クラスを初期化します
        /// </summary>
        /// <param name="objectArgs"> ViewModelインスタンス生成時に引数が渡される場合、第2引数以降に値を設定してください</param>
        public InductionLocationServiceWithoutDesktopBeforeAllSearchViewModel(params object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
