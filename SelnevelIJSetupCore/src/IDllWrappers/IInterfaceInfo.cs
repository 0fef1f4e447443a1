using System;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// 接続インターフェース情報インターフェース
    /// </summary>
    public interface IInterfaceInfo
    {
        /// <summary>
        /// インタフェースクラス
        /// </summary>
        Guid ClassGuid { get; }

        /// <summary>
        /// インターフェースインスタンスID
        /// </summary>
        string DeviceInstanceID { get; }

        /// <summary>
        /// デバイスパス
        /// </summary>
        string DevicePath { get; }
    }
}
