/*
 * Names outcome codes numbered from zero in declared order, so OK is 0.
 */
namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    enum EIS_Result
    {
        OK,
        ServerMaintenance,
        PrinterError,
        ServerError,
        Error,
        ParameterError,
        UsbPrinterError,
        ProxyAuthenticationRequired
    }
}
