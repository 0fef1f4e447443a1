using System;
using System.Collections.Generic;

using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// プリンタプロパティページアプリのラッピングするインターフェース
    /// </summary>
    public interface ICnwiimmWrapper
    {
        /// <summary>
        /// Cnwiimm.dllの読み込み
        /// </summary>
        bool LoadLibraryCnwiimm(string cnwiimmLibPath);

        /// <summary>
        /// Cnwiimm.dllの開放
        /// </summary>
        void FreeLibraryCnwiimm();

        /// <summary>
        /// インスタンスの生成
        /// </summary>
        IntPtr CreateInstance(string drvExePath, string model, bool sendInfoAgree, bool sendGAInfoAgree, uint langId);

        /// <summary>
        /// インスタンスの破棄
        /// </summary>
        void DestroyInstance(IntPtr instance);

        /// <summary>
        /// インストールモード設定
        /// </summary>
        CnwiimmErrorCode SetModeType(IntPtr instance, CnwiimmModeType type);

        /// <summary>
        /// ドライバーのインストール
        /// </summary>
        CnwiimmErrorCode InstallDriver(IntPtr instance);

        /// <summary>
        /// ドライバーのインストールとネットワークポート作成
        /// </summary>
        CnwiimmErrorCode InstallDriverAndCheckPortType(IntPtr instance, string ipAddressStr, string hostName, string macAddressStr, CnwiimmPortType type, bool unBlockFirewall);

        /// <summary>
        /// ネットワークポート作成
        /// </summary>
        CnwiimmErrorCode CreateNetworkPort(IntPtr instance, string ipAddressStr, string hostName, string macAddressStr, CnwiimmPortType type, bool unBlockFirewall);

        /// <summary>
        /// ドライバインストール後処理
        /// </summary>
        CnwiimmErrorCode ExecuteAfterInstallAndCreatePort(IntPtr instance, bool connected, out List<ICnwiimmPrinterQueueInfo> printerInfoList);

        /// <summary>
        /// キャンセル
        /// </summary>
        CnwiimmErrorCode Cancel(IntPtr instance);

        /// <summary>
        /// OSの再起動必要性を確認する。
        /// </summary>
        CnwiimmErrorCode GetRebootInfo(IntPtr instance, out bool needReboot);

        /// <summary>
        /// プラグアンドプレイ対応機種かどうかを情報を取得する。
        /// </summary>
        CnwiimmErrorCode GetPlugAndPlayType(IntPtr instance, out CnwiimmPlugAndPlayType pnpType);
    }
}
