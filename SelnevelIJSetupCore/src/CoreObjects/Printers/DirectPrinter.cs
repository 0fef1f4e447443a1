/*
 * Printer reached through one of the access-point connection modes. It keeps all infrastructure
 * behavior and only appends ":Direct" to its text form.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class DirectPrinter : InfraPrinter, IDirectPrinter
    {
        public DirectPrinter(IEvroroPrinterInfo printerInfo) : base(printerInfo)
        { }

        public override string ToString()
        {
            return base.ToString() + ":Direct";
        }
    }
}
