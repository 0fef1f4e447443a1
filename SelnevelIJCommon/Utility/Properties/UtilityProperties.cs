namespace Selnevel.IJ.Common.Utility.Properties
{
    /// <summary>
    /// Constants of the utility layer; the application's constants class implements it.
    /// </summary>
    public interface IUtilityConstants
    {
    }

    /// <summary>
    /// Settings of the utility layer; the application's settings class implements it.
    /// </summary>
    public interface IUtilitySettings
    {
    }

    /// <summary>
    /// Holds the constants of the utility layer, assigned once at startup.
    /// </summary>
    public static class UtilityConstants
    {
        public static IUtilityConstants Constants { get; set; }
    }

    /// <summary>
    /// Holds the settings of the utility layer, assigned once at startup.
    /// </summary>
    public static class UtilitySettings
    {
        public static IUtilitySettings Settings { get; set; }
    }
}
