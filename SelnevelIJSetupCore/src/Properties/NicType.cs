/*
 * Empty is zero, so an unassigned NicType field reads as Empty.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// 回線種類
    /// </summary>
    public enum NicType
    {
        Empty,

        NicTypeWireless,

        NicTypeWired
    }
}
