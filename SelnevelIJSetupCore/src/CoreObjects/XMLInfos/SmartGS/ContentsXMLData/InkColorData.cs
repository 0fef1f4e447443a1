using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// GFC ContentXMLData InkColor信息
    /// </summary>
    public class InkColorData : IInkColorData
    {
        /// <summary>
        /// 墨盒名
        /// </summary>
        public string InkName { get; set; }
        /// <summary>
        /// 墨盒显示名
        /// </summary>
        public string InkShowName { get; set; }
        /// <summary>
        ///  墨盒装配图片
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// 构造
        /// </summary>
        public InkColorData() { }
    }

    /// <summary>
    /// GFC ContentXMLData InkStatus信息
    /// </summary>
    public class InkStatusData : IInkStatusData
    {
        /// <summary>
        /// 墨盒状态名名
        /// </summary>
        public string StatusName { get; set; }

        /// <summary>
        ///   状态对应的墨盒装配图片
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public InkStatusData() { }
    }
}
