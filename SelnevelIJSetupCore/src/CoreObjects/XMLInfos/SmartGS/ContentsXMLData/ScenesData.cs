/*
 * Holds a named status and its ordered list of views, with a cursor into that list. GoToNextScene
 * and BackToPreviousScene move the cursor and wrap around at either end. ResetIndex returns the
 * cursor to the first view, and CurrentScene reads the view at the cursor. The list passed to the
 * constructor is stored as given, not copied, so later changes to it show through.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    ///  GFC 场景的完整信息
    /// </summary>
    public class ScenesData : IScenesData
    {

        /// <summary>
        /// 场景的状态名
        /// </summary>
        public string StatusName { get; set; } = string.Empty;

        /// <summary>
        /// 场景集合
        /// </summary>
        private List<IViewData> Scenes { get; set; } = new List<IViewData>();

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="statusName">场景名称</param>
        /// <param name="viewDataList">场景集合</param>
        public ScenesData(string statusName, List<IViewData> viewDataList)
        {
            StatusName = statusName;
            Scenes = viewDataList;
        }

        /// <summary>
        ///默认场景信息
        /// </summary>
        public IViewData DefaultScene => Scenes.FirstOrDefault();

        /// <summary>
        ///当前显示的场景
        /// </summary>
        public IViewData CurrentScene => Scenes.ElementAtOrDefault(CurrentSceneIndex);

        /// <summary>
        /// 一共场景数
        /// </summary>
        public int SceneCount => Scenes.Count;

        /// <summary>
        /// 当前场景序列值
        /// </summary> 
        private int CurrentSceneIndex { get; set; }

        /// <summary>
        /// 跳转到下一个场景
        /// </summary>
        public void GoToNextScene()
        {
            // With three views the cursor goes 0, 1, 2, then wraps back to 0.
            if (CurrentSceneIndex < Scenes.Count - 1)
            {
                CurrentSceneIndex++;
            }
            else
            {
                // With an empty list, Count - 1 is -1, so the cursor stays at 0 and CurrentScene
                // returns null.
                CurrentSceneIndex = 0;
            }
        }

        /// <summary>
        /// 返回上一个场景
        /// </summary>
        public void BackToPreviousScene()
        {
            if (CurrentSceneIndex > 0)
            {
                CurrentSceneIndex--;
            }
            else
            {
                // With three views, stepping back from 0 goes to 2. With an empty list the cursor
                // becomes -1; ElementAtOrDefault still returns null, and the next forward step
                // resets the cursor to 0.
                CurrentSceneIndex = Scenes.Count - 1;
            }
        }

        /// <summary>
        /// 重置序列值，指向第一个场景
        /// </summary>
        public void ResetIndex()
        {
            CurrentSceneIndex = 0;
        }
    }
}
