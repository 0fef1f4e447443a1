namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// State of the window's exit button while a screen is shown.
    /// </summary>
    public enum ExitButtonState
    {
        /// <summary>The exit button closes the window.</summary>
        Visible,

        /// <summary>The exit button is disabled.</summary>
        Disabled,
    }
}
