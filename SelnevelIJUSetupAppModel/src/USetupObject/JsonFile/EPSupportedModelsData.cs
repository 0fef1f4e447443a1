using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile
{
    /// <summary>
    /// EP対応機種リストデータ
    /// </summary>
    [DataContract]
    public class EPSupportedModelsData
    {
        /// <summary>
        /// 日付
        /// </summary>
        [DataMember]
        public string Date { get; set; }

        /// <summary>
        /// EP対応機種
        /// </summary>
        [DataMember]
        public List<string> ClsEPsupportedModels { get; set; }
    }
}
