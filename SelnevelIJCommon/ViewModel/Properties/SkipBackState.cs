namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Whether the back button passes over a screen on the way back.
    /// </summary>
    public enum SkipBackState
    {
        /// <summary>Going back stops on this screen.</summary>
        Normal,

        /// <summary>Going back passes over this screen to the one before it.</summary>
        Skip,
    }
}
