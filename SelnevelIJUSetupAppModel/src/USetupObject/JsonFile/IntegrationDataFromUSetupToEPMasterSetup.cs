using System.Runtime.Serialization;

namespace Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile
{
    /// <summary>
    /// USetupからEP_MasterSetupに対して、連携用のJSONファイルを入力として渡されるクラス
    /// 
    /// 参照：『uSetup⇔EP_MasterSetup 連携仕様』
    /// </summary>
    [DataContract]
    public class IntegrationDataFromUSetupToEPMasterSetup
    {
        /// <summary>
        /// uSetupのUI言語
        /// OSの言語情報
        /// </summary>
        [DataMember]
        public int LANGID { get; set; }

        /// <summary>
        /// 解析への同意
        /// </summary>
        [DataMember]
        public bool ANALYSISAGREE { get; set; }

        /// <summary>
        /// uSetupから渡された値。呼出し元
        /// </summary>
        [DataMember]
        public string LAUNCHFROM { get; set; } = "CANONPRINT";

        /// <summary>
        /// uSetupから渡された値。デバイスID
        /// </summary>
        [DataMember]
        public string DEVICEID { get; set; } = string.Empty;

        /// <summary>
        /// uSetupから渡された値。デバイスシリアル番号
        /// </summary>
        [DataMember]
        public string SERIAL { get; set; } = string.Empty;

        /// <summary>
        /// uSetupから渡された値。IPアドレス
        /// </summary>
        [DataMember]
        public string SEARCHEDIP { get; set; } = string.Empty;

        /// <summary>
        /// uSetupから渡された値。プリンター探索手段
        /// </summary>
        [DataMember]
        public string SEARCHEDIPTYPE { get; set; } = string.Empty;

        /// <summary>
        /// uSetupから渡された値。ユーザーロケール
        /// </summary>
        [DataMember]
        public string USERLOCALE { get; set; } = string.Empty;
    }
}
