/*
 * Download outcome; errors split into timeout, proxy and other kinds.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum DownloadResult
    {
        Empty,
        Success,
        Cancel,
        TimeoutError,
        ProxyError,
        OtherError,
    }
}
