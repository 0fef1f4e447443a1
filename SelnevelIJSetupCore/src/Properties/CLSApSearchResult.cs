namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// 搜索结果
    /// </summary>
    public enum CLSApSearchResult
    {
        /// <summary>
        /// Zero is the default, so an unassigned result reads as Empty.
        /// </summary>
        Empty = 0, // 空搜索结果
        Success = 1, // 搜索成功
        Failed = 2, // 搜索失败
        NotSupportSearchWithParams = 3, // 不支持带参搜索
        NotSupportFrequency = 4,
    }
}
