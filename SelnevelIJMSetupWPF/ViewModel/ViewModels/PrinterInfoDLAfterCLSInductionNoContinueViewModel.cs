namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-6", wrapped by UsPrinterInfoDLAfterCLSInductionNoContinueViewModel: the catalogue
    /// download of PrinterInfoDLAfterCLSInductionViewModel; the choice of the printer's connection follows instead of
    /// the cableless setup.
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueViewModel : PrinterInfoDLAfterCLSInductionViewModel
    {
        public PrinterInfoDLAfterCLSInductionNoContinueViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
