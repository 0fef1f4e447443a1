using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Base.Keys;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// View model for Connect to network printer screen guides the status after CLS setup is completed for non-admin user
    /// </summary>
    public class SearchPrinterAfterCLSForNonAdminUserViewModel : SearchPrinterAfterCLSViewModel
    {
        /// <summary>
        /// Construct of class.
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public SearchPrinterAfterCLSForNonAdminUserViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
