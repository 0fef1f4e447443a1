namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Settings of the view-model layer; the application's settings class implements it.
    /// </summary>
    public interface ICommonViewModelSettings
    {
    }

    /// <summary>
    /// Holds the settings of the view-model layer, assigned once at startup.
    /// </summary>
    public static class CommonViewModelSettings
    {
        public static ICommonViewModelSettings Settings { get; set; }
    }
}
