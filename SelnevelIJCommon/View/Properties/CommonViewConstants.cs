namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// Constants of the view layer; the application's constants class implements it.
    /// </summary>
    public interface ICommonViewConstants
    {
    }

    /// <summary>
    /// Holds the constants of the view layer, assigned once at startup.
    /// </summary>
    public static class CommonViewConstants
    {
        public static ICommonViewConstants Constants { get; set; }
    }
}
