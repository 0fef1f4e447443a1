/*
 * Records the folder that SmartGS resources were unzipped into. The constructor stores the path as
 * given, without checking it, and the public setter lets callers replace it later.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;

namespace Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos
{
    public class SmartGSFilePathInfo : ISmartGSFilePathInfo
    {

        /// <summary>
        /// SmartGS 资源存储构造
        /// </summary>
        /// <param name="unZipFolderPath">解压文件夹</param>
        public SmartGSFilePathInfo(string unZipFolderPath)
        {
            SmartGSFolderPath = unZipFolderPath;
        }
        /// <summary>
        /// 解压文件夹
        /// </summary>
        public string SmartGSFolderPath { get; set; }
    }
}
