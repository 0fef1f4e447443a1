namespace Selnevel.IJ.MSetup.WPF.App.Properties
{
    /// <summary>
    /// Settings of the view layer; the application's settings class implements it.
    /// </summary>
    public interface IViewSettings
    {
    }
}
