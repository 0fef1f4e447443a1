/*
 * Printer on a wired infrastructure network; it behaves like its base except that ToString appends
 * ":WiredInfra".
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class WiredInfraPrinter : InfraPrinter, IWiredInfraPrinter
    {
        public WiredInfraPrinter(IEvroroPrinterInfo printerInfo) : base(printerInfo) { }

        public override string ToString()
        {
            return base.ToString() + ":WiredInfra";
        }
    }
}
