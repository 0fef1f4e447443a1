using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// GFC ContentXMLData Caution信息
    /// </summary>
    internal class CautionDetailData : ICautionDetailData
    {
        #region 属性定义
        /// <summary>
        /// Caution的文言信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Caution对应的图片信息
        /// </summary>
        public string ImagePath { get; set; }
        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        public CautionDetailData() { }
    }
}
