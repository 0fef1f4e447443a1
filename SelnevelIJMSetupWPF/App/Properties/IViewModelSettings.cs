namespace Selnevel.IJ.MSetup.WPF.App.Properties
{
    /// <summary>
    /// Settings of the view-model layer; the application's settings class implements it.
    /// </summary>
    public interface IViewModelSettings
    {
        /// <summary>
        /// Milliseconds the access point password check waits before it connects.
        /// </summary>
        int WaitTimeForApPassCheck { get; }
    }
}
