/*
 * CLS induction results that can be reported; Empty is the enum's zero default.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// 取得可能なCLS誘導情報
    /// </summary>
    public enum UsCLSInductionResult
    {
        Empty,
        EnableCLS,
        WirelessNicNoConnect,
        IPv4Disabled,
        ProfileNoSave,
        NicNoConnect,
        WirelessNicDisable,
        DhcpDisabled,
    }
}
