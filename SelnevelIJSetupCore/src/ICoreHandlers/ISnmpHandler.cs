namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// SNMP queries to a printer.
    /// </summary>
    public interface ISnmpHandler
    {
        /// <summary>
        /// The printer's initial-setup state read over SNMPv3, or null.
        /// </summary>
        int? GetInitSetupStateOidInfoBySNMPV3();
    }
}
