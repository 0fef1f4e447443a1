namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Outcome of ChangePCSsidToSelectedInCls. On failure the CLS link is still connected, so the
    /// PC must be returned to the access point that had internet before.
    /// </summary>
    public enum CLSReconnectPCSsidResult
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty,

        /// <summary>
        /// CLSから切り替えて接続しようと試みたSSIDへの再接続が失敗。
        /// （切断するまえにネットが繋がっていたAPへ再接続必要,※CLSからの切断を実施していない。）
        /// </summary>
        Connection_Failed,

        /// <summary>
        /// CLSから切り替えて接続しようと試みたSSIDへの再接続が成功。
        /// </summary>
        Success,
    }
}
