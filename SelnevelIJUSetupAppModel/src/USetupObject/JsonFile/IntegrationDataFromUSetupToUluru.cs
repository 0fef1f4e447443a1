using System.Runtime.Serialization;
using Selnevel.IJ.USetup.AppModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile
{
    /// <summary>
    /// USetupからユルスに対して、連携用のJSONファイルを入力として渡されるクラス
    /// 
    /// 参照：『uSetup⇔MeJet ドラフト仕様』「2.uSetupからUluruへの連携仕様」
    /// </summary>
    [DataContract]
    public class IntegrationDataFromUSetupToUluru
    {
        /// <summary>
        /// USetupの実行結果（処理完了を意味します）
        /// </summary>
        [DataMember]
        public string RESULT { get; set; } = USetupAppModelConstants.PROTOCOL_EXEPARAM_RETURN_RESULT_FAIL;

        /// <summary>
        /// USetupの終了理由
        /// 以下の値が設定されます。
        /// ①USBやネットワークの接続画面でキャンセルボタンを押した場合
        /// "USB_CANCEL" "NW_CANCEL"
        /// ②デバイスのASSISTANTINFOの状態により、USBやネットワーク接続画面や接続完了画
        ///    面が表示されなかった場合
        /// "PRINTER_ASSISTANTSETUP"
        /// ③デバイス状態不正があり、セットアップを一時中断した場合
        /// "PRINTER_ERROR"
        /// ④ローカライズやブランドを鑑みて、日本をセットアップ対象国としても、本来いるべき
        ///    地域が海外の場合(セットアップを中断し、代わりに海外対象国でセットアップを起動
        ///    する場合)
        /// "LOCALE_ERROR"
        /// </summary>
        [DataMember]
        public string EXIT { get; set; } = string.Empty;

        /// <summary>
        /// プリンター名
        /// USetupのセットアップ対象のデバイスに該当するWindowsのプリンター名
        /// </summary>
        [DataMember]
        public string PRTNAME { get; set; } = string.Empty;

        /// <summary>
        /// デバイスシリアル番号
        /// </summary>
        [DataMember]
        public string SERIAL { get; set; } = string.Empty;

        /// <summary>
        /// 再起動が必要であったかどうか
        /// </summary>
        [DataMember]
        public int RESTART { get; set; }

        /// <summary>
        /// USB接続の処理をしたかどうか
        /// </summary>
        [DataMember]
        public int USB { get; set; }

        /// <summary>
        /// テストプリントの有無
        /// Trueの場合はテストプリントを行った
        /// Falseの場合はテストプリントを行わなかった
        /// </summary>
        [DataMember]
        public bool TESTPRINT { get; set; }

        /// <summary>
        /// Windows上のプリンターフォルダに表示されているアイコンのファイル名のフルパス
        /// </summary>
        [DataMember]
        public string PRTICONNAME { get; set; } = string.Empty;
        
        /// <summary>
        /// uSetup終了形態
        /// </summary>
        [DataMember]
        public string ENDTYPE { get; set; } = string.Empty;

        /// <summary>
        /// uSetupの対象範囲が限定されているか
        /// </summary>
        [DataMember]
        public bool ISLIMITED { get; set; } = true;
    }
}
