using Selnevel.IJ.MSetup.WPF.View.Properties;

namespace Selnevel.IJ.USetup.View.Properties
{
    /// <summary>
    /// Constants of the USetup view layer; the application's constants class implements it.
    /// </summary>
    public interface IUSetupViewConstants : IViewConstants
    {
        /// <summary>
        /// Milliseconds a navigation process runs before the processing popup is shown.
        /// </summary>
        int NotifyNavigateProcessingStartTime { get; }

        /// <summary>
        /// Milliseconds the processing popup stays at least.
        /// </summary>
        int NotifyNavigateProcessingTimespan { get; }

        /// <summary>
        /// Pictures of an access point's signal strength.
        /// </summary>
        string HIGH_SIGNAL_LEVEL_IMAGE { get; }

        string MIDDLE_SIGNAL_LEVEL_IMAGE { get; }

        string LOW_SIGNAL_LEVEL_IMAGE { get; }
    }
}
