using System.Net;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// A printer on the network.
    /// </summary>
    public interface IInfraPrinter : IPrinter
    {
        IPAddress IPAddress { get; }

        string IPAddressStr { get; }

        string MacAddress { get; }

        bool IsIPv4Printer { get; }

        bool IsIPv6Printer { get; }

        int DeviceType { get; }
    }

    /// <summary>
    /// A network printer connected by Wi-Fi to an access point.
    /// </summary>
    public interface IWifiInfraPrinter : IInfraPrinter
    {
    }

    /// <summary>
    /// A network printer connected by cable.
    /// </summary>
    public interface IWiredInfraPrinter : IInfraPrinter
    {
    }

    /// <summary>
    /// A network printer reached directly (its own access point or Wi-Fi Direct).
    /// </summary>
    public interface IDirectPrinter : IInfraPrinter
    {
    }
}
