namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// Kinds of message boxes USetup can show; Empty is the default (0) value and means no message
    /// box.
    /// </summary>
    public enum USetupMessageBoxType
    {
        /// <summary>
        /// Also the default value of an uninitialised field of this type.
        /// </summary>
        Empty,

        /// <summary>
        /// 対象外のCLSプリンタ検出→後に選択するパターン
        /// </summary>
        DetectUnsupportedPrinterCLSAfterIfSelect,

        /// <summary>
        /// USetup終了確認ポップアップ
        /// </summary>
        AbortExecute,

        /// <summary>
        /// 管理者権限で実行せず、管理者権限不要で進めるポップアップ
        /// </summary>
        ContinueWithoutAdminAuth,

        /// <summary>
        /// EPMasterSetup非対応ポップアップ
        /// </summary>
        UnsupportedEPMaseterSetup
    }
}
