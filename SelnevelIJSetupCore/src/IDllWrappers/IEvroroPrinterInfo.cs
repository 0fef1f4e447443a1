namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Host and Device Information.
    /// </summary>
    public interface IEvroroPrinterInfo
    {
        /// <summary>
        /// NIC Index.
        /// </summary>
        int NicIndex { get; }

        /// <summary>
        /// IP Address String.
        /// </summary>
        string IpAddressStr { get; }

        /// <summary>
        /// Mac Address String.
        /// </summary>
        string MacAddressStr { get; }

        /// <summary>
        /// Serial Number.
        /// </summary>
        string SerialNumberStr { get; }

        /// <summary>
        /// Model Name.
        /// </summary>
        string ModelName { get; }

        /// <summary>
        /// Device Type.
        /// </summary>
        int DeviceType { get; }

        /// <summary>
        /// Current Connect Mode.
        /// </summary>
        int CurrentConnectMode { get; set; }

        /// <summary>
        /// Device ID.
        /// </summary>
        string DeviceId { get; }

        /// <summary>
        /// Bonjour Name.
        /// </summary>
        string BonjourName { get; }

        /// <summary>
        /// Unicast or Multicast.
        /// </summary>
        bool IsUnicast { get; }

        /// <summary>
        /// Host and Device are located in the same segment.
        /// </summary>
        bool IsSameSegment { get; }
    }
}
