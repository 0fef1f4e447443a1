/*
 * Serializable record of one printer queue, filled by CnwiimmWrapper from each native list node
 * after install and port creation.
 */
using System;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwiimm
{
    [Serializable]
    public class CnwiimmPrinterFriendlyNameInfo: ICnwiimmPrinterQueueInfo
    {
        public string PrinterFriendlyName { get; set; }
        public string PortName { get; set; }
        public ulong DriverVersion { get; set; }
    }
}
