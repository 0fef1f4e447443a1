/*
 * Printer on a wireless infrastructure network; it behaves like its base except that ToString
 * appends ":WifiInfra".
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class WifiInfraPrinter : InfraPrinter, IWifiInfraPrinter
    {
        public WifiInfraPrinter(IEvroroPrinterInfo printerInfo) : base(printerInfo)
        { }

        public override string ToString()
        {
            return base.ToString() + ":WifiInfra";
        }
    }
}
