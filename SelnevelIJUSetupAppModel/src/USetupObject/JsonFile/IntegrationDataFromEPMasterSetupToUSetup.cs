using System.Runtime.Serialization;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile
{
    /// <summary>
    /// EP_MasterSetupからUSetupに対して、連携用のJSONファイルを入力として渡されるクラス
    ///
    /// 参照：『uSetup⇔EP_MasterSetup 連携仕様』
    /// </summary>
    [DataContract]
    public class IntegrationDataFromEPMasterSetupToUSetup : IIntegartionDataFromEPMasterSetupToUSetup
    {
        /// <summary>
        /// EP_MasterSetupの実行結果（処理完了を意味します）
        /// </summary>
        [DataMember]
        public string RESULT { get; set; }

        /// <summary>
        /// EP_MasterSetupの実行失敗の原因
        /// </summary>
        [DataMember]
        public string FAILDETAIL { get; set; }

        /// <summary>
        /// 再起動が必要かどうか
        /// </summary>
        [DataMember]
        public int RESTART { get; set; }

        /// <summary>
        /// USetupでセットアップが完了した際のプリンター名（Windows上の名称）
        /// </summary>
        [DataMember]
        public string PRTNAME { get; set; }

        /// <summary>
        /// USetupでセットアップが完了した際のデバイスシリアル番号
        /// </summary>
        [DataMember]
        public string SERIAL { get; set; }

        /// <summary>
        /// USB接続の処理をしたかどうか
        /// </summary>
        [DataMember]
        public int USB { get; set; }

        /// <summary>
        /// Windows上のプリンターフォルダに表示されているアイコンのファイル名のフルパスを送ります。
        /// </summary>
        [DataMember]
        public string PRTICONNAME { get; set; }

        /// <summary>
        /// USetup完了後にテストプリントを行った場合はtrue
        /// </summary>
        [DataMember]
        public bool TESTPRINT { get; set; }
    }
}
