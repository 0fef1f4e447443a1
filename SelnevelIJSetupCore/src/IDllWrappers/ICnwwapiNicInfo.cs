namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// NIC情報インターフェース
    /// </summary>
    public interface ICnwwapiNicInfo
    {
        /// <summary>
        /// NICのインデックス
        /// </summary>
        uint NicIndex { get; }

        /// <summary>
        /// ネットワーク未接続(Connect false の場合)
        /// </summary>
        bool IsConnect { get; }

        /// <summary>
        /// ネットワーク結線時の接続モード
        /// </summary>
        CnwwapiConnectMode ConnectMode { get; }

        /// <summary>
        /// ネットワークデバイス説明。カード(Ethernetカードのみ)のGUID
        /// </summary>
        string Description { get; }

        /// <summary>
        /// OSに表示されるもの。Description と同じだが、カードの場合は固有名称
        /// </summary>
        string FriendlyName { get; }

        /// <summary>
        /// 有効なデフォルトゲートウェイ
        /// </summary>
        string Ipv4DefaultGateway { get; }
    }
}
