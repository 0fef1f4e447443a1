using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// A network interface of the PC.
    /// </summary>
    public interface INic
    {
        uint NicIndex { get; }

        NicType NicType { get; }

        string MacAddressStr { get; }

        /// <summary>
        /// The SSID a wireless interface is connected to.
        /// </summary>
        string ConnectSsid { get; }

        bool IsConnected { get; }

        bool IsConnectedWlan { get; }

        bool IsDhcpEnable { get; }

        bool IsEnabled { get; }

        bool IsIpv4Enable { get; }
    }
}
