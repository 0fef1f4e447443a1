using Selnevel.IJ.Setup.Core.CoreObjects.Printers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// Makes printers from what the searches report; null when the report is no printer of the kind.
    /// </summary>
    public static class PrinterFactory
    {
        public static IPrinter CreateInfraPrinter(IEvroroPrinterInfo printerInfo)
        {
            return InfraPrinter.CreatePrinter(printerInfo);
        }

        public static IPrinter CreateUsbPrinter(string deviceName, string serialNumber, string portName, string cid)
        {
            return UsbPrinter.CreatePrinter(deviceName, serialNumber, portName, cid);
        }

        public static IClsPrinter CreateClsPrinter(IAccessPoint ap)
        {
            return ClsPrinter.CreatePrinter(ap);
        }
    }
}
