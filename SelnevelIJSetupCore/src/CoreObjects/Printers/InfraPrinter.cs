/*
 * Base for printers found on the network from an IEvroroPrinterInfo record. CreatePrinter picks
 * the concrete subtype from the record's current connection mode: wireless infrastructure, wired
 * infrastructure, or one of three access-point modes for a direct printer. It returns null for an
 * empty model name or any other mode. The constructor parses the IP address and keeps the MAC
 * address and device type.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System.Net;
using System.Net.Sockets;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal abstract class InfraPrinter : PrinterBase, IInfraPrinter
    {
        protected InfraPrinter(IEvroroPrinterInfo printerInfo) : base(printerInfo?.ModelName, printerInfo?.SerialNumberStr)
        {
            // IPAddress.Parse throws for text that is not an IPv4 or IPv6 address, so construction
            // fails rather than yielding a printer with no address.
            IPAddress = IPAddress.Parse(printerInfo.IpAddressStr);
            MacAddress = printerInfo.MacAddressStr;
            DeviceType = printerInfo.DeviceType;
        }

        public IPAddress IPAddress { get; }

        public string MacAddress { get; }

        public string IPAddressStr => IPAddress.ToString();

        /// <summary>
        /// Both flags follow from the parsed address family, and exactly one of them is true for
        /// any address that Parse accepts.
        /// </summary>
        public bool IsIPv4Printer => IPAddress.AddressFamily == AddressFamily.InterNetwork;
        public bool IsIPv6Printer => IPAddress.AddressFamily == AddressFamily.InterNetworkV6;
        public int DeviceType { get; }

        public override bool IsSamePrinter(IPrinter printer)
        {
            return IsSamePrinter<IInfraPrinter>(printer);
        }

        public override string ToString()
        {
            return $"{DeviceID}:{SerialNumber}:{MacAddress}:{IPAddressStr}";
        }

        internal static IPrinter CreatePrinter(IEvroroPrinterInfo printerInfo)
        {
            // A null or empty model name yields null before any address parsing happens.
            if (string.IsNullOrEmpty(printerInfo.ModelName)) { return null; }
            switch (printerInfo.CurrentConnectMode)
            {
                case (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_WIRELESS_INFRA:
                    return new WifiInfraPrinter(printerInfo);
                case (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_WIRED_INFRA:
                    return new WiredInfraPrinter(printerInfo);
                case (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_SOFT_AP:
                case (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_WIFI_AP:
                case (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_WIRED_AP:
                    return new DirectPrinter(printerInfo);
            }
            return null;
        }

        /// <summary>
        /// Reached when the other printer is also an infrastructure printer, direct ones included.
        /// A direct record and a Wi-Fi record with the same serial therefore count as the same
        /// printer.
        /// </summary>
        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            //直接连接的打印机或者CLS的打印机和正常机各自的判断逻辑不一样，请注意。
            return SerialNumber == printer.SerialNumber;
        }
    }
}
