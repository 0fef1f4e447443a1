using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// USB接続機器情報インターフェース
    /// </summary>
    public interface ICnwiiusConnectDeviceInfo
    {
        /// <summary>
        /// ベンダーID
        /// </summary>
        ushort VendorID { get; }

        /// <summary>
        /// プロダクトID
        /// </summary>
        ushort ProductID { get; }

        /// <summary>
        /// 製造元
        /// </summary>
        string Manufacturer { get; }

        /// <summary>
        /// シリアル番号
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// 製品名
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// インスタンスID
        /// </summary>
        string InstanceID { get; }

        /// <summary>
        /// 接続インターフェース情報一覧
        /// </summary>
        List<IInterfaceInfo> InterfaceList { get; }
    }
}
