using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNWIIUSDLLのラッピングするインターフェース
    /// </summary>
    public interface ICnwiiusWrapper
    {
        /// <summary>
        /// USBデバイスの列挙情報更新
        /// </summary>
        CnwiiusError ReenumerateUsbDevices();

        /// <summary>
        /// USB機器情報取得
        /// </summary>
        CnwiiusError QueryDeviceList(string deviceName, string manufacturer, out List<ICnwiiusConnectDeviceInfo> connectDeviceInfoList);
    }
}
