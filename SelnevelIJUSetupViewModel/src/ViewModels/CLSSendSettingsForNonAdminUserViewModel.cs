using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLSSendSettingsForNonAdminUserViewModel
    /// </summary>
    public class CLSSendSettingsForNonAdminUserViewModel : CLSSendSettingsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CLSSendSettingsForNonAdminUserViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public CLSSendSettingsForNonAdminUserViewModel(object[] objectArgs) 
            : base(objectArgs)
        {
        }
    }
}
