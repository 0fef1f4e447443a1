namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of cnwhdl.dll.
    /// </summary>
    public enum CnwhdlError
    {
        None = 0,
        InvalidParameter = -1,
        ConnectFailed = -2,
        HttpError = -3,
        FileError = -4,
        Cancelled = -5,
    }

    /// <summary>
    /// State of a cnwhdl.dll download, reported with each progress notification.
    /// </summary>
    public enum CnwhdlDownloadState
    {
        Downloading = 0,
        Completed = 1,
        Cancelled = 2,
        Failed = 3,
    }
}
