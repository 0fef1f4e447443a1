namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-11": the choice of Wi-Fi way when the key of the PC's Wi-Fi network is known;
    /// as <see cref="SelectIFForWirelessViewModel"/>.
    /// </summary>
    public class SelectIFForWirelessDirectViewModel : SelectIFForWirelessViewModel
    {
        public SelectIFForWirelessDirectViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
