/*
 * Exposes view tuning values through whatever IUSetupViewConstants instance is assigned to
 * Constants. Each read goes to that instance afresh, falling back to 500 for both timing values
 * and to null for the three image paths while it is unset.
 */
namespace Selnevel.IJ.USetup.View.Properties
{
    public static class USetupViewConstants
    {
        public static IUSetupViewConstants Constants { get; set; }

        // HSPE-1474 UIフリーズ(NotifyNavigateProcessingPopup)
        internal static int NotifyNavigateProcessingStartTime => Constants?.NotifyNavigateProcessingStartTime ?? 500;

        internal static int NotifyNavigateProcessingTimespan => Constants?.NotifyNavigateProcessingTimespan ?? 500;

        internal static string HIGH_SIGNAL_LEVEL_IMAGE => Constants?.HIGH_SIGNAL_LEVEL_IMAGE;

        internal static string MIDDLE_SIGNAL_LEVEL_IMAGE => Constants?.MIDDLE_SIGNAL_LEVEL_IMAGE;

        internal static string LOW_SIGNAL_LEVEL_IMAGE => Constants?.LOW_SIGNAL_LEVEL_IMAGE;

    }
}
