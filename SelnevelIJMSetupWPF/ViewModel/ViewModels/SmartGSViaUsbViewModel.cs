namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-12-4": the printer's guided setup over USB, as on the SmartGS screen.
    /// </summary>
    public class SmartGSViaUsbViewModel : SmartGSViewModel
    {
        public SmartGSViaUsbViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
