/*
 * Result type of the Execute download methods and ExecuteSmartGSDLProcess.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum DownloadSetupResult
    {
        Empty,
        Success,
        Failure,
        Canceled,
    }
}
