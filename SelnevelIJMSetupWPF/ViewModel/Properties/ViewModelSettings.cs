using Selnevel.IJ.MSetup.WPF.App.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// Holds the settings of the view-model layer, assigned once at startup.
    /// </summary>
    public static class ViewModelSettings
    {
        public static IViewModelSettings Settings { get; set; }

        public static int WaitTimeForApPassCheck => Settings?.WaitTimeForApPassCheck ?? 500;
    }
}
