using System.Runtime.Serialization;

namespace Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile
{
    /// <summary>
    /// ユルスからUSetupに対して、連携用のJSONファイルを入力として渡されるクラス
    /// 
    /// 参照：『uSetup⇔MeJet ドラフト仕様』「1.UluruからuSetupへの連携仕様」
    /// </summary>
    [DataContract]
    public class IntegrationDataFromUluruToUSetup
    {
        /// <summary>
        /// 実行モードのフラグ
        /// UC1、UC2、UC3 のいずれかが設定されます。
        /// </summary>
        [DataMember]
        public string MODE { get; set; }

        /// <summary>
        /// OSのアーキテクチャの情報
        /// ※x86/x64/arm64のいずれか
        /// </summary>
        [DataMember]
        public string ARCH { get; set; }

        /// <summary>
        /// Windowsログオン中のアカウント名
        /// </summary>
        [DataMember]
        public string USER { get; set; }

        /// <summary>
        /// uSetupが管理者権限を持っているかどうかの情報
        /// </summary>
        [DataMember]
        public bool ELEVATE { get; set; }

        /// <summary>
        /// 言語ID
        /// 
        /// 【ロケール情報（http://msdn.microsoft.com/ja-jp/library/ee825488(v=cs.20).aspx）】
        /// 日本語： 1041
        /// 英語（米国）：1033
        /// </summary>
        [DataMember]
        public int LANGID { get; set; }

        /// <summary>
        /// GA送信の対象かのフラグ
        /// </summary>
        [DataMember]
        public bool ISGATARGET { get; set; }

        /// <summary>
        /// ユルスのバージョン
        /// </summary>
        [DataMember]
        public string VERSION { get; set; }

        /// <summary>
        /// プリンターのファミリー名
        /// </summary>
        [DataMember]
        public string FAMILYNAME { get; set; }

        /// <summary>
        /// GAのユーザーID
        /// </summary>
        [DataMember]
        public string GAUSERID { get; set; }

        /// <summary>
        /// サービスへの同意（未設定の場合はnull）
        /// </summary>
        [DataMember]
        public bool? SERVICEAGREE { get; set; }

        /// <summary>
        /// 解析への同意（未設定の場合はnull）
        /// </summary>
        [DataMember]
        public bool? ANALYSISAGREE { get; set; }

        /// <summary>
        /// 14歳以上であることの年齢確認結果（未確認の場合はnull）
        /// </summary>
        [DataMember]
        public bool? OVER14AGREE { get; set; }
        
        /// <summary>
        /// 同意した規約のバージョン
        /// </summary>
        [DataMember]
        public string AGREEVERSION { get; set; }

        /// <summary>
        /// ユーザーロケール
        /// </summary>
        [DataMember]
        public string USERLOCALE { get; set; }
        
        /// <summary>
        /// デバイスID
        /// </summary>
        [DataMember]
        public string CLSDEVICEID { get; set; }

        /// <summary>
        /// シリアル番号下5桁
        /// </summary>
        [DataMember]
        public string CLSLAST5OFSERIAL { get; set; }

        /// <summary>
        /// プリンタータイプ
        /// "IJ"：Pixma
        /// "EP"：Selphy
        /// </summary>
        [DataMember]
        public string CLSPRINTERTYPE { get; set; }

        /// <summary>
        /// 呼出し元
        /// 以下の値が設定されます。（ver4.3.0現在）
        /// ・"CANONPRINT"
        /// ・"CANONPRINT_LEGACY"
        /// ・"PRINTSETUP"
        /// ・"PRINTSETUP_LEGACY"
        /// 値が存在しない場合は、"CANONPRINT"が設定されているとみなして処理を行います。
        /// </summary>
        [DataMember]
        public string LAUNCHFROM { get; set; }
    }
}
