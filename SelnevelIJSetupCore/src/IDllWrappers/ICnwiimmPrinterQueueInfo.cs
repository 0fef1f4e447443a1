namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// プリンタキュー情報インターフェース
    /// </summary>
    public interface ICnwiimmPrinterQueueInfo
    {
        /// <summary>
        /// プリンタ名
        /// </summary>
        string PrinterFriendlyName { get; }

        /// <summary>
        /// ポート名
        /// </summary>
        string PortName { get; }

        /// <summary>
        /// ドライバーバージョン
        /// </summary>
        ulong DriverVersion { get; }
    }
}
