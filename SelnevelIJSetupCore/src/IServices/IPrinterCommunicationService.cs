using System.Collections.Generic;

using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// プリンタとの通信を行うサービスインターフェース
    /// </summary>
    public interface IPrinterCommunicationService
    {
        /// <summary>プリンタとの通信対象インスタンス</summary>
        IPrinter TargetPrinter { get; set; }

        /// <summary>初期プロセス中かの判定</summary>
        bool? IsPrinterInitialSetup();

        /// <summary>デバイスエラー通知情報の受信</summary>
        bool IsNotifyDeviceError(bool isSkipNotifyError, string previousSupportCode, out Dictionary<string, string> tagResultPairs);

        /// <summary>
        /// 予備調査（smartGSの前に実施）
        /// </summary>
        bool GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag);

        /// <summary>
        /// プリンタのROM自動アップデート機能の検証実施有無
        /// </summary>
        bool? IsNeedSettingAutoRomUpdate();

        /// <summary>
        /// プリンタのROM自動ダウンロード機能の設定
        /// </summary>
        bool SetConfigurationAutoRomUpdate(bool isEnable);

        /// <summary>
        /// PDR取得
        /// </summary>
        string GetPDR();

        /// <summary>
        /// 予備調査（smartGSの後に実施）
        /// </summary>
        bool GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs);

        /// <summary>
        /// プリンタの「お客さま情報の設定を確認」機能を起動する判定
        /// </summary>
        /// <returns>プリンタの「お客さま情報の設定を確認」機能を起動する判定</returns>
        bool? IsNeedSubScriptionActivate();
    }
}
