namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-19": the settings of the access point the user chose from the printer's list
    /// go to the printer, as on "2-7-5"; the printer is then looked for on that network.
    /// </summary>
    public class CLSSendSettingsViaSelectSsidViewModel : CLSSendSettingsViewModel
    {
        public CLSSendSettingsViaSelectSsidViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
