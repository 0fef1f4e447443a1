namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-12-3": tells that the printer's guided setup over USB starts; its next
    /// button opens it.
    /// </summary>
    public class SmartGSViaUsbStarterViewModel : SmartGSStarterViewModel
    {
        public SmartGSViaUsbStarterViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
