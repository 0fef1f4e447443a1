namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Outcome of an AP search done with parameters; UnsupportedForTargetApSearch means the printer cannot
    /// perform it.
    /// </summary>
    public enum CLSApSearchWithParamsResult
    {
        Empty,
        Success,
        Failed,
        UnsupportedForTargetApSearch,
    }
}
