namespace Selnevel.IJ.USetup.App {
    /// <summary>
    /// 実行モード.
    /// </summary>
    enum ExeMode {
        /// <summary>
        /// Zero is reserved so an unset or unparsed mode never reads as a real mode; the named
        /// modes run from 1 to 6.
        /// </summary>
        Unknown = 0,        // 不明

        /// <summary>
        /// 通常
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 通常（デバッグー）
        /// </summary>
        Debug = 2,

        /// <summary>
        /// 通常（キャプチャ）
        /// </summary>
        Capture = 3,

        /// <summary>
        /// 設定ー.
        /// </summary>
        Setting = 4,

        /// <summary>
        /// ALMサンプル.
        /// </summary>
        AlmSample = 5,

        /// <summary>
        /// 空ファイルを作成して終了
        /// </summary>
        Empty = 6
    }
}
