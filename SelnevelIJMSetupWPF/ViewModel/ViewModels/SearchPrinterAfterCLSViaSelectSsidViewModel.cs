namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-20": the printer set to the access point the user chose is looked for from
    /// the PC's own network, as on "2-7-6"; where it is not found there, the PC's network is to change.
    /// </summary>
    public class SearchPrinterAfterCLSViaSelectSsidViewModel : SearchPrinterAfterCLSViewModel
    {
        public SearchPrinterAfterCLSViaSelectSsidViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
