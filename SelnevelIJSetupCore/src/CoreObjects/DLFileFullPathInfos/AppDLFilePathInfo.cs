using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;

namespace Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos
{
    public class AppDLFilePathInfo : IAppDLFilePathInfo
    {
        /// <summary>
        /// 固件构造函数 for ASA
        /// </summary>
        /// <param name="appID">对应的GUID</param>
        /// <param name="appFileFullPath">App存储路径</param>
        public AppDLFilePathInfo(string appID, string appFileFullPath)
        {
            // This overload leaves AppVer empty rather than null.
            AppID = appID;
            AppFileFullPath = appFileFullPath;
            AppVer = string.Empty;
        }

        /// <summary>
        /// 固件构造函数 for ASB
        /// </summary>
        /// <param name="appID">对应的GUID</param>
        /// <param name="appFileFullPath">App存储路径</param>
        /// <param name="appVer">App 的版本信息</param>
        public AppDLFilePathInfo(string appID, string appFileFullPath, string appVer)
        {
            AppID = appID;
            AppFileFullPath = appFileFullPath;
            AppVer = appVer;
        }
        /// <summary>
        /// GUID of App
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// 版本信息（注:现在ASA和ASB共同用了这个DLFile 所以增加了版本，但是由于ASA固件信息没有存储，所以为空）
        /// </summary>
        public string AppVer { get; set; }

        /// <summary>
        /// 存储路径
        /// </summary>
        public string AppFileFullPath { get; set; }
    }
}
