namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// Kinds of popups USetup can show; Empty is the default (0) value, so an unset field means no
    /// popup.
    /// </summary>
    public enum USetupPopupType
    {
        /// <summary>
        /// Members take implicit sequential values, so inserting one in the middle renumbers every
        /// member after it.
        /// </summary>
        Empty,

        /// <summary>
        /// 共通ダウンロード失敗
        /// </summary>
        CommonDownloadError,

        /// <summary>
        /// 個別ダウンロード失敗
        /// </summary>
        UniqueDownloadError,

        /// <summary>
        /// 製品情報の取得失敗
        /// </summary>
        PrinterInfoDownloadError,

        /// <summary>
        /// 共通ダウンロードキャンセル
        /// </summary>
        CommonDownloadCancel,

        /// <summary>
        /// 個別ダウンロードキャンセル
        /// </summary>
        UniqueDownloadCancel,

        /// <summary>
        /// 接続失敗
        /// </summary>
        ConnectionFail,

        /// <summary>
        /// ネットワーク対象プリンター検出失敗
        /// </summary>
        SearchTargetNWPrinterFail,

        /// <summary>
        /// ドライバインストール失敗
        /// </summary>
        InstallError,

        /// <summary>
        /// 中止確認ポップアップ。
        /// </summary>
        ConfirmCancelSetup,

        /// <summary>
        /// 入力文字確認フォーム
        /// </summary>
        InputPasswordWithoutSelectSsid,

        /// <summary>
        /// 製品情報の取得失敗-接続中
        /// </summary>
        PrinterInfoDownloadErrorAfterConnect,

        /// <summary>
        /// CLS誘導画面
        /// </summary>
        DetectedCLSInduction,

        /// <summary>
        /// インターネット案内リンクをクリックせず全画面終了の場合のポップアップ
        /// </summary>
        InputPasswordWithoutHyperlink,

        /// <summary>
        /// EPMasterSetupダウンロード失敗
        /// </summary>
        EPMasterSetupDownloadError,

        /// <summary>
        /// EPMasterSetup実行エラー
        /// </summary>
        EPMasterSetupExecuteError
    }
}
