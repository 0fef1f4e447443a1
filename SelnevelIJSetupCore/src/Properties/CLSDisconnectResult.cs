namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Outcome of DisconnectClsAndReconnectAp. The failure values say which step failed, the
    /// disconnect or the reconnect to the access point.
    /// </summary>
    public enum CLSDisconnectResult
    {
        Empty,
        /// <summary>
        /// 切断処理実行によるCLS接続状態の解除に失敗した
        /// </summary>
        Failed,
        /// <summary>
        /// CLSから切り替えて接続し直したAPに再接続することに失敗した
        /// </summary>
        Disconnected_CLSOnly,
        /// <summary>
        /// CLSから切り替えて接続し直したAPに再接続することに成功した
        /// </summary>
        Reconnected_AP,
        /// <summary>
        /// CLSのインフラ切断を実施しserialのプリンターに対しCLS実施前のインフラ回線に復帰する処理が成功した
        /// </summary>
        Disconnected_AllNetwork,
    }
}
