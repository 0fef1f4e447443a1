namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// The button a message box was closed with.
    /// </summary>
    public enum MessageBoxReturnType
    {
        None,
        OK,
        Cancel,
        Yes,
        No,

        /// <summary>The right-hand button of a two-button box with its own button texts.</summary>
        RightButton,
    }
}
