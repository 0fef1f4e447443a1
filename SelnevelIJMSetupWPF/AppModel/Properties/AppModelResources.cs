namespace Selnevel.IJ.MSetup.WPF.AppModel.Properties
{
    /// <summary>
    /// Texts of the app model in the wizard's language (shortcut names, the proxy dialog), set by the
    /// application from its resources.
    /// </summary>
    public static class AppModelResources
    {
        public static string ProxyTitle { get; set; } = string.Empty;

        public static string ProxyDescription { get; set; } = string.Empty;

        public static string DesktopShortString { get; set; } = string.Empty;

        public static string StartMenuAppDLString { get; set; } = string.Empty;

        public static string StartMenuManualFolderString { get; set; } = string.Empty;

        public static string StartMenuWebManualString { get; set; } = string.Empty;

        public static string StartMenuLearnMorePrinterString { get; set; } = string.Empty;
    }
}
