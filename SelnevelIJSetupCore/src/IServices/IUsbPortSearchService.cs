using System;

using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// USBポートを介してプリンタの検索を行うサービスインターフェース
    /// </summary>
    public interface IUsbPortSearchService
    {
        /// <summary>
        /// プリンタ取得のコールバック
        /// </summary>
        Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// usbポートのUSBプリンターを検索する。
        /// </summary>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        bool SearchUsbPrinters();

        /// <summary>特定プリンタのみ検索</summary>
        /// <param name="printer">CLSでのプリンター情報</param>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        bool SearchTargetUsbPrinter(IPrinter printer);
    }
}
