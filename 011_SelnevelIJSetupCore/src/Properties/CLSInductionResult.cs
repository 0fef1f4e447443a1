namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Whether CLS can run; Indeterminant means the checks could not decide.
    /// </summary>
    public enum CLSInductionResult
    {
        Empty,
        Executable,
        Indeterminant,
        NotExecutable,
    }
}
