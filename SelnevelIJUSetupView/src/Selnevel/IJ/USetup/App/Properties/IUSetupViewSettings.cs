using Selnevel.IJ.MSetup.WPF.App.Properties;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// Settings of the USetup view layer; the application's settings class implements it.
    /// </summary>
    public interface IUSetupViewSettings : IViewSettings
    {
    }
}
