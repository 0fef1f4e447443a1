namespace Selnevel.IJ.USetup.App {
    /// <summary>
    /// The values from TsharkAdapterName on carry no explicit number, so they take 10, 11 and 12 by
    /// position; inserting a member above them shifts those values.
    /// </summary>
    enum ExeParamName {
        /// <summary>
        /// Zero is reserved for an unrecognised or missing parameter, the default of an unset enum
        /// field.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Explicit values 1 through 9 stay fixed, so reordering these members keeps their numbers.
        /// </summary>
        Default = 1,                    // デフォルト

        /// <summary>
        /// 統合ボディ作成にコピーするフォルダ名を指定する。
        /// </summary>
        IntegrationFolderName = 2,      // 統合ボディ作成にコピーするフォルダ名を指定する。

        /// <summary>
        /// ALM.
        /// </summary>
        ALMMode = 3,

        /// <summary>
        /// 分析モード.
        /// </summary>
        GAMode = 4,

        /// <summary>
        /// オフライン分析処理前処理のostファイルを指定する。
        /// </summary>
        OfflinePathIn = 5,

        /// <summary>
        /// オンライン分析無し.
        /// </summary>
        OfflineMode = 6,

        /// <summary>
        /// デバイス認識と出力監視のタイムアウト値（ミリ秒）を変更する。.
        /// </summary>
        ChangeTimeout = 7,

        /// <summary>
        /// スマートGSデスクトップモード.
        /// </summary>
        SmartGSDesktopMode = 8,

        /// <summary>
        /// デバイス認識対象デバイスの切り替え
        /// </summary>
        ChangeSupportedDevice = 9,

        /// <summary>
        /// tsharkに指定するアダプタ名を指定（設定変更用）
        /// </summary>
        TsharkAdapterName,

        /// <summary>
        /// tsharkに指定可能なオプションを直接指定（設定変更用）
        /// </summary>
        TsharkArgs,

        /// <summary>
        /// tsharkのパスを変更する。
        /// </summary>
        TsharkPath
    }
}
