using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// GFC ContentXMLData List信息
    /// </summary>
    public class ListData : IListData
    {
        /// <summary>
        /// 每个列表选项对应的动作名信息
        /// </summary>
        public string Param { get; set; }

        /// <summary>
        /// 每个列表选项对应的文言信息
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        ///构造
        /// </summary>
        public ListData() { }
    }
}
