using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Use case for guided first-time printer setup through SmartGS; property changes are raised
    /// for UI binding.
    /// </summary>
    public interface IInitialSetupUseCase : INotifyPropertyChanged
    {
        /// <summary>
        /// SmartGSの表示情報
        /// </summary>
        IScenesData ScenesDataInfo { get; set; }
        /// <summary>
        /// SmartGSのステータス情報
        /// </summary>
        ObservableCollection<IParamSmartGsStatus> SmartGsStatusInfo { get; }
        /// <summary>
        /// Whether the printer's state could not be read the last time SmartGS asked (it stopped answering)
        /// </summary>
        bool IsConnectionError { get; }
        /// <summary>
        /// SmartGS情報(インク色情報)
        /// </summary>
        List<IInkColorData> InkColorDataInfo { get; set; }
        /// <summary>
        /// SmartGS情報(インクステータス情報)
        /// </summary>
        List<IInkStatusData> InkStatusDataInfo { get; set; }
        /// <summary>
        /// プリンター情報
        /// </summary>
        IPrinter TargetPrinter { get; }

        /// <summary>
        /// UseCase初期化
        /// </summary>
        /// <param name="dLSrcDstMakeHandler">DLSrcDstMakeHandler</param>
        /// <param name="getApplicationUniqueInfoHandler">getApplicationUniqueInfoHandler</param>
        void Initialize(
            IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        /// <summary>
        /// SmartGSのダウンロードを実行する
        /// </summary>
        DownloadSetupResult ExecuteSmartGSDLProcess(string langID);

        /// <summary>
        /// SmartGSの起動
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        bool StartSmartGS();
        /// <summary>
        /// SmartGSの中断
        /// </summary>
        void StopSmartGS();

        /// <summary>
        /// プロパティ情報の送信
        /// </summary>
        /// <param name="printerStatusName">プリンターステータス名</param>
        /// <param name="currentSupportCode">supportcode</param>
        /// <param name="sendPropertyString">送信データ</param>
        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        /// <summary>
        /// ボタンクリック情報の送信
        /// </summary>
        /// <param name="pritnerStatusName"></param>
        /// <param name="currentSupportCode"></param>
        /// <param name="sendData"></param>
        void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData);

        /// <summary>
        /// SmartGSが起動するシーケンスを実施するか判定
        /// </summary>
        /// <returns>true:シーケンスを実施する false:シーケンスを実施しない</returns>
        bool IsDoSmartGS();

        /// <summary>
        /// インク状態通知
        /// </summary>
        /// <param name="isSkipNotifyError">エラーチェックを実施しない</param>
        /// <returns>インク状態通知によるUI書下の判定結果</returns>
        bool IsNotifyDeviceError(bool isSkipNotifyError);

        /// <summary>
        /// 選択しているプリンターのsupportcodeを取得する
        /// </summary>
        /// <returns></returns>
        string GetCurrentSupportCode();

        /// <summary>
        /// プリンター情報を取得する
        /// </summary>
        /// <returns></returns>
        string GetPDR();

        /// <summary>
        /// 初期設定ビット状態の判定結果を返す
        /// </summary>
        /// <returns></returns>
        bool? IsPrinterInitialSetup();

        /// <summary>
        /// subscriptionをactiveにする必要があるどうかの判定結果を返す
        /// </summary>
        /// <returns></returns>
        bool? IsNeedSubScriptionActivate();

        /// <summary>
        /// AutoRomUpdateの設定が必要かどうかの判定結果を返す
        /// </summary>
        /// <returns></returns>
        bool? IsNeedSettingAutoRomUpdate();

        /// <summary>
        /// プリンターにAutoRomUpdateの設定を送信する
        /// </summary>
        /// <param name="isEnable">設定する値</param>
        void SetAutoRomUpdate(bool isEnable);

        /// <summary>
        /// プリンターからDeviceServiceCapability情報を取得し時刻情報を取得できるか判定する
        /// </summary>
        bool GetDeviceServiceCapability();

        /// <summary>
        /// ブラウザを開く
        /// </summary>
        /// <param name="url">指定するURl</param>
        void OpenWebManual(string url);
        /// <summary>
        /// SmartGSUI上書きDLリトライDictionary取得
        /// </summary>
        Dictionary<string, uint> SmartGsDlFailDictionary { get; }
    }
}
