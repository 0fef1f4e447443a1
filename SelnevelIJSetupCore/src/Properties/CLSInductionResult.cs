namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Whether CLS can run; Failure means the checks could not decide.
    /// </summary>
    public enum CLSInductionResult
    {
        Empty,
        Success,
        Failure,
        Cancel,
    }
}
