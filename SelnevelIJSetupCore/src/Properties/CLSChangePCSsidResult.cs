namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Outcome of the temporary SSID change made after sending access point settings to the
    /// printer. Only on Success is the newly found access point information stored
    /// in the use case.
    /// </summary>
    public enum CLSChangePCSsidResult
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty,

        /// <summary>
        /// 選択したSSIDを再度接続することなく、接続確認が失敗完了
        /// </summary>
        Connection_Failed,

        /// <summary>
        /// 選択したSSIDを再度接続することに成功した為、再度探索/検出されたket/valueのAP情報をUCにセットする
        /// </summary>
        Success,
    }
}
