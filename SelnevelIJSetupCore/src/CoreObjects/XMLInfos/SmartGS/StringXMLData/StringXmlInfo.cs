using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData
{
    /// <summary>
    /// 文言 XML 配置文件解析结果信息
    /// </summary>
    public class StringXmlInfo
    {
        /// <summary>
        /// 构造
        /// </summary>
        public StringXmlInfo()
        {
            // Starts empty rather than null, so callers can add or look up entries without a null
            // check.
            StringDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// 文言信息
        /// </summary>
        public IDictionary<string, string> StringDictionary { get; set; }
    }
}
