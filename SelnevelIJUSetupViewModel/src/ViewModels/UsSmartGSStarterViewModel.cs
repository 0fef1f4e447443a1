using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USetup SmartGS starter view model
    /// </summary>
    public class UsSmartGSStarterViewModel : SmartGSStarterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsSmartGSStarterViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation object arg</param>
        public UsSmartGSStarterViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
