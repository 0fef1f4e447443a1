/*
 * Carries one app run with an IsRunAs option next to the target's AppID and ExePath. Both strings
 * start empty and both flags start false.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    internal class NSPHExecuteInfo : INSPHExecuteInfo
    {
        #region INSPHExecuteInfo
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public bool IsRunAs { get; set; } = false;

        public bool IsSuccess { get; set; } = false;

        #endregion

        #region 接口方法

        /// <summary>
        /// Returns a fresh default instance typed as the interface.
        /// </summary>
        internal static INSPHExecuteInfo CreateNSPHExecuteInfo()
        {
            return new NSPHExecuteInfo();
        }

        #endregion
    }
}
