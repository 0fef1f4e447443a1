/*
 * Reason codes for CLS induction; Empty is zero, so unassigned values read Empty.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSInductionResultReason
    {
        Empty,
        EnableCLS,
        WirelessNicNoConnect,
        IPv4Disabled,
        ProfileNoSave,
        NicNoConnect,
        WirelessNicDisable,
        DhcpEnable,
    }
}
