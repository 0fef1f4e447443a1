using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile
{
    /// <summary>
    /// IJ非対応機種リストデータ
    /// </summary>
    [DataContract]
    public class IJUnsupportedModelData
    {
        /// <summary>
        /// 日付
        /// </summary>
        [DataMember]
        public string Date { get; set; }

        /// <summary>
        /// IJ非対応機種リスト
        /// </summary>
        [DataMember]
        public List<string> ClsUnsupportedModels { get; set; }
    }
}
