using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// Makes the PC's network interfaces from what cnwidif reports.
    /// </summary>
    public static class NicFactory
    {
        /// <summary>
        /// Null for no interface info; isConnected tells whether a wired interface is connected.
        /// </summary>
        public static INic CreateNic(ICnwidifIfInfo ifInfo, bool isConnected)
        {
            return ifInfo == null ? null : new Nic(ifInfo, isConnected);
        }
    }
}
