/*
 * Reserve outcome; unsupported cases are separate from Failed, and Empty is default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSReserveResult
    {
        Empty,
        Failed,
        NotExecuted,
        ReserveInfraInfoIsUnsupportedOnThisPrinter,
        AuthUnsupported,
        Success,
    }
}
