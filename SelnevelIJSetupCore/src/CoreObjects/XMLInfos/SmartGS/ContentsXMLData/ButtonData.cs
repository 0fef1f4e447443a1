using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// GFC ContentXMLData Button信息
    /// </summary>
    public class ButtonData : IButtonData
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ButtonData() { this.ButtonActionType = ButtonType.NonActionButton; }

        /// <summary>
        /// Button的文言信息
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 点击Button时，发送给APP的动作信息
        /// </summary>
        public string SendData { get; set; }

        /// <summary>
        /// 点击按钮后，APP端能进行的操作是什么
        /// </summary> 
        public ButtonType ButtonActionType { get; set; }

        /// <summary>
        /// 形式按钮的位置信息
        /// </summary>
        public ButtonPosition ButtonPositionType { get; set; }
    }
}
