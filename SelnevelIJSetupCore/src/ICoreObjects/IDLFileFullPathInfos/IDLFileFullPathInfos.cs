namespace Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos
{
    /// <summary>
    /// Where a downloaded app was unpacked.
    /// </summary>
    public interface IAppDLFilePathInfo
    {
        string AppID { get; set; }

        string AppVer { get; set; }

        string AppFileFullPath { get; set; }
    }

    /// <summary>
    /// Where the downloaded SmartGS contents were unpacked.
    /// </summary>
    public interface ISmartGSFilePathInfo
    {
        string SmartGSFolderPath { get; set; }
    }
}
