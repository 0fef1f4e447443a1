using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData
{
    /// <summary>
    /// The scenes shown for one printer state, stepped through one at a time.
    /// </summary>
    public interface IScenesData
    {
        string StatusName { get; set; }

        IViewData DefaultScene { get; }

        IViewData CurrentScene { get; }

        int SceneCount { get; }

        void GoToNextScene();

        void BackToPreviousScene();

        void ResetIndex();
    }

    /// <summary>
    /// One scene.
    /// </summary>
    public interface IViewData
    {
        string SceneName { get; set; }

        string Title { get; set; }

        string ImagePath { get; set; }

        string Message { get; set; }

        bool IsShowInkView { get; set; }

        bool IsListView { get; set; }

        bool IsProgressView { get; set; }

        string ProgressString { get; set; }

        bool IsAutoReplyWithParam { get; set; }

        string AutoReplyParam { get; set; }

        bool IsAutoReplyWithActionLangage { get; set; }

        bool IsAutoReplyWithActionCountry { get; set; }

        bool IsAutoReplyWithActionTime { get; set; }

        List<IButtonData> ButtonList { get; set; }

        List<IListData> ListDataList { get; set; }

        bool IsShowCaution { get; set; }

        ICautionData Caution { get; set; }
    }

    /// <summary>
    /// A button of a scene.
    /// </summary>
    public interface IButtonData
    {
        string Title { get; set; }

        string SendData { get; set; }

        ButtonType ButtonActionType { get; set; }

        ButtonPosition ButtonPositionType { get; set; }
    }

    /// <summary>
    /// An item of a scene's list.
    /// </summary>
    public interface IListData
    {
        string Param { get; set; }

        string Title { get; set; }
    }

    /// <summary>
    /// The caution of a scene.
    /// </summary>
    public interface ICautionData
    {
        string Title { get; set; }

        List<ICautionDetailData> CautionDetailList { get; set; }

        List<string> ImagePath { get; set; }

        List<IButtonData> ButtonList { get; set; }
    }

    /// <summary>
    /// A line of a caution.
    /// </summary>
    public interface ICautionDetailData
    {
        string Message { get; set; }

        string ImagePath { get; set; }
    }

    /// <summary>
    /// An ink of the printer.
    /// </summary>
    public interface IInkColorData
    {
        string InkName { get; set; }

        string InkShowName { get; set; }

        string ImagePath { get; set; }
    }

    /// <summary>
    /// An ink state and its picture.
    /// </summary>
    public interface IInkStatusData
    {
        string StatusName { get; set; }

        string ImagePath { get; set; }
    }

    /// <summary>
    /// What pressing a button does.
    /// </summary>
    public enum ButtonType
    {
        /// <summary>Nothing beyond going on.</summary>
        NonActionButton,

        /// <summary>Sends the button's data to the printer.</summary>
        SendDeviceCommand,

        /// <summary>Ends SmartGS.</summary>
        SmartGsCancel,
    }

    /// <summary>
    /// Where a button stands.
    /// </summary>
    public enum ButtonPosition
    {
        Next,
        Back,
        Cancel,
    }
}
