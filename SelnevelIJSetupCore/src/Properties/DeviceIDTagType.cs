/*
 * Device ID tags; with no Empty member, the default is MDL.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum DeviceIDTagType
    {
        MDL,
        SER,
        SOJ,
        PDR,
        CID,
    }
}
