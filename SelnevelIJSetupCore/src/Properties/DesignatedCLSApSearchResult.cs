namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Outcome of an AP search by SSID only. UnsupportedForTargetApSearch and FrequencyMismatched both mean the
    /// search was not run and count as failure.
    /// </summary>
    public enum DesignatedCLSApSearchResult
    {
        Empty,

        /// <summary>
        /// SSID情報のみのDesignatedAPサーチ
        /// </summary>
        Success,

        /// <summary>
        /// 失敗
        /// </summary>
        Failed,

        /// <summary>
        /// SSID情報のみのDesignatedAPサーチ非サポートで失敗
        /// </summary>
        UnsupportedForTargetApSearch,

        /// <summary>
        /// SSID情報のみのDesignatedAPサーチ非サポートで時は実施しないので「失敗」を返す  
        /// </summary>
        FrequencyMismatched,
    }
}
