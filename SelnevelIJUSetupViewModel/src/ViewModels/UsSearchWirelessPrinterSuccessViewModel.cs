namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// View model corresponds to search success screen
    /// </summary>
    public class UsSearchWirelessPrinterSuccessViewModel : UsSearchNetworkPrinterSuccessViewModelBase
    {
        /// <summary>
        /// Construct of class.
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public UsSearchWirelessPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
