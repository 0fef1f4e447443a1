namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// Settings of the view layer; the application's settings class implements it.
    /// </summary>
    public interface ICommonViewSettings
    {
    }

    /// <summary>
    /// Holds the settings of the view layer, assigned once at startup.
    /// </summary>
    public static class CommonViewSettings
    {
        public static ICommonViewSettings Settings { get; set; }
    }
}
