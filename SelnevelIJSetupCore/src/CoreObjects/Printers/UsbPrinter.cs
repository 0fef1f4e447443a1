/*
 * Represents a printer on a local port. CreatePrinter builds one only when the device name, port
 * name and CID are all non-empty; the serial may be empty. Two USB printers match when their
 * device IDs are prefix-related and their full serials are equal.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class UsbPrinter : PrinterBase, IUsbPrinter
    {
        public UsbPrinter(string deviceName, string serialNumber, string portName, string cid) : base(deviceName, serialNumber)
        {
            PortName = portName;
            CID = cid;
        }

        public string PortName { get; }

        /// <summary>
        /// Never assigned by this class, so it stays null.
        /// </summary>
        public string InstanceID { get; }

        public string CID { get; }

        public override bool IsSamePrinter(IPrinter printer)
        {
            return IsSamePrinter<IUsbPrinter>(printer);
        }

        public override string ToString()
        {
            return $"{DeviceID}:{SerialNumber}";
        }

        internal static IPrinter CreatePrinter(string deviceName, string serialNumber, string portName, string cid)
        {
            // Any missing required field yields null rather than an instance.
            if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(portName) || string.IsNullOrEmpty(cid)) { return null; }
            return new UsbPrinter(deviceName, serialNumber, portName, cid);
        }

        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            return SerialNumber == printer.SerialNumber;
        }
    }
}
