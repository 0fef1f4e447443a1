using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// USetup用のIPrinterインターフェース
    /// </summary>
    public interface IUSetupPrinter
    {
        /// <summary>
        /// プリンター種別
        /// </summary>
        PrinterType PrinterType { get; }
    }
}
