namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// 探索オペレーションの結果
    /// </summary>
    public enum SearchResult
    {
        /// <summary>
        /// 未定義
        /// </summary>
        Empty,
        /// <summary>
        /// 探索成功
        /// </summary>
        Finished,
        /// <summary>
        /// 探索失敗
        /// </summary>
        Failed,
        /// <summary>
        /// 探索中断
        /// </summary>
        Cancel
    }
}
