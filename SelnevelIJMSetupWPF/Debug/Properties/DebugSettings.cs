namespace Selnevel.IJ.MSetup.WPF.Debug.Properties
{
    /// <summary>
    /// Settings of the debug runs.
    /// </summary>
    public static class DebugSettings
    {
        /// <summary>
        /// The screens are shown one by one for capture (/CAPTURE), not run.
        /// </summary>
        public static bool IsCaptureMode { get; set; }
    }
}
