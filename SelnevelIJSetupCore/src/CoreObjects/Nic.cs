using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// A network interface of the PC, as cnwidif reports it.
    /// </summary>
    internal class Nic : INic
    {
        /// <summary>
        /// A wireless interface counts as connected when it is joined to an access point; a wired one when the
        /// system reports it connected (isConnected).
        /// </summary>
        internal Nic(ICnwidifIfInfo ifInfo, bool isConnected)
        {
            NicIndex = ifInfo.IfIndex;
            NicType = ifInfo.IsWlan ? NicType.NicTypeWireless : NicType.NicTypeWired;
            MacAddressStr = ifInfo.MacAddressStr;
            ConnectSsid = ifInfo.ConnectSsidStr;
            IsConnectedWlan = ifInfo.IsWlan && ifInfo.IsConnectWlan;
            IsConnected = isConnected || IsConnectedWlan;
            IsDhcpEnable = ifInfo.IsDhcpv4Enable;
            IsEnabled = ifInfo.IsEnable;
            IsIpv4Enable = ifInfo.IsIpv4Enable;
        }

        public uint NicIndex { get; }

        public NicType NicType { get; }

        public string MacAddressStr { get; }

        public string ConnectSsid { get; }

        public bool IsConnected { get; }

        public bool IsConnectedWlan { get; }

        public bool IsDhcpEnable { get; }

        public bool IsEnabled { get; }

        public bool IsIpv4Enable { get; }

        public override string ToString()
        {
            return $"{NicIndex}:{NicType}:{MacAddressStr}:{ConnectSsid}";
        }
    }
}
