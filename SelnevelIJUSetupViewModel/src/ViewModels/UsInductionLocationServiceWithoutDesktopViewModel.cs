using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// UsInductionLocationServiceWithoutDesktopViewModel
    /// </summary>
    public class UsInductionLocationServiceWithoutDesktopViewModel : InductionLocationServiceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UsInductionLocationServiceWithoutDesktopViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public UsInductionLocationServiceWithoutDesktopViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
