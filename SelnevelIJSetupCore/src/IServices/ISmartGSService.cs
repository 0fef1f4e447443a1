using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// 表示および入力のスマート化を行うサービスインターフェース
    /// </summary>
    public interface ISmartGSService : INotifyPropertyChanged
    {
        /// <summary>表示対象のプリンタ</summary>
        IPrinter SmartGSTargetPrinter { get; set; }

        /// <summary>Contents.xmlの展開情報</summary>
        ISmartGSContentsXMLInfo ContentsXMLInfo { get; set; }

        /// <summary>Scenes.json/Contents.jsonの展開情報</summary>
        IScenesData ScenesDataInfo { get; set; }

        /// <summary>Printerから受信したEDL情報の格納場所</summary>
        ObservableCollection<IParamSmartGsStatus> ParamReciveFromPrinterInfoList { get; }

        /// <summary>Whether the printer's state could not be read the last time (the printer stopped answering).</summary>
        bool IsConnectionError { get; }

        /// <summary>smartGsの開始</summary>
        bool StartSmartGS();

        /// <summary>smartGSの終了</summary>
        void StopSmartGS();

        /// <summary>
        /// smartGsタグ情報よりprinterDcpcへプロパティ情報送信（単独送信）
        /// </summary>
        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        /// <summary>
        /// smartGsTagActionのクリック対応
        /// </summary>
        /// <param name="pritnerStatusName">ターゲットプリンターとのIP情報</param>
        /// <param name="currentSupportCode">表示している画面のサポートコード　ex) 1000</param>
        /// <param name="sendData">選択肢(Teble)・行(Row)にactionをもつ場合は、その番号</param>
        void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData);

        /// <summary>
        /// 直接通信にてsmartGSを動作するか、しないかの判定
        /// </summary>
        /// <param name="readDataListWithIvecTag">IVECタグ情報</param>
        /// <returns>処理結果　判定結果</returns>
        bool IsDoSmartGS(Dictionary<string, List<string>> readDataListWithIvecTag);
    }
}
