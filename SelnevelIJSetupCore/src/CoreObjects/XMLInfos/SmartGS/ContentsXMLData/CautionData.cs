using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// GFC ContentXMLData Caution信息
    /// </summary>
    public class CautionData : ICautionData
    {
        /// <summary>
        /// 构造
        /// </summary>
        public CautionData()
        {
            // All three lists start empty so a caution parsed with no details, images or buttons
            // can be iterated safely.
            this.CautionDetailList = new List<ICautionDetailData>();
            this.ImagePath = new List<string>();
            this.ButtonList = new List<IButtonData>();
        }
        /// <summary>
        /// Caution的标题文言
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 每一条Caution信息集合
        /// </summary>
        public List<ICautionDetailData> CautionDetailList { get; set; }

        /// <summary>
        /// Caution 对应的描述图片
        /// </summary>
        public List<string> ImagePath { get; set; }

        /// <summary>
        /// Caution 按钮集合信息
        /// </summary>
        public List<IButtonData> ButtonList { get; set; }
    }
}
