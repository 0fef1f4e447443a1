namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// Main Logic of Connection Network
    /// </summary>
    public class UsSearchWiredPrinterSuccessViewModel : UsSearchNetworkPrinterSuccessViewModelBase
    {
        /// <summary>
        /// Constructor of UsSearchWiredPrinterSuccessViewModel.
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public UsSearchWiredPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
