using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// GFC ContentXMLData信息
    /// </summary>
    public class ViewData : IViewData
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ViewData()
        {
            // Collections and Caution start non-null so a scene without buttons, list items or
            // caution can be rendered without null checks.
            ButtonList = new List<IButtonData>();
            Caution = new CautionData();
            ListDataList = new List<IListData>();
        }
        /// <summary>
        /// 场景名
        /// </summary>
        public string SceneName { get; set; }

        /// <summary>
        /// 场景标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 场景对应的图片
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// 场景提示文言
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 是否显示墨盒状态
        /// </summary>
        public bool IsShowInkView { get; set; }

        /// <summary>
        /// 是否显示List
        /// </summary>
        public bool IsListView { get; set; }

        /// <summary>
        /// 是否显示进度条
        /// </summary>
        public bool IsProgressView { get; set; }

        /// <summary>
        /// 进度条对应的文言
        /// </summary>
        public string ProgressString { get; set; }

        /// <summary>
        /// CContent中含有向App请求的信息参数
        /// </summary>
        public bool IsAutoReplyWithParam { get; set; }
        /// <summary>
        /// CContent中像App请求的信息参数
        /// </summary>
        public string AutoReplyParam { get; set; }

        /// <summary>
        /// CContent中含有向App请求的当前Windows语言信息
        /// </summary>
        public bool IsAutoReplyWithActionLangage { get; set; }

        /// <summary>
        /// CContent中含有向App请求的当前Windows国家信息
        /// </summary>
        public bool IsAutoReplyWithActionCountry { get; set; }

        /// <summary>
        /// CContent中含有向App请求的当前Windows时间信息
        /// </summary>
        public bool IsAutoReplyWithActionTime { get; set; }

        /// <summary>
        /// 按钮信息列表
        /// </summary>
        public List<IButtonData> ButtonList { get; set; }

        /// <summary>
        /// 列表信息集合
        /// </summary>
        public List<IListData> ListDataList { get; set; }

        /// <summary>
        /// Caution是否显示
        /// </summary>
        public bool IsShowCaution { get; set; }

        /// <summary>
        /// Caution数据
        /// </summary>
        public ICautionData Caution { get; set; }
    }
}
