namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Constants of cnwwapi.dll.
    /// </summary>
    public static class CnwwapiDefine
    {
        /// <summary>
        /// Wait for the created process without a time limit (INFINITE).
        /// </summary>
        public const uint ProcessTimeoutInfinite = 0xFFFFFFFF;
    }
}
