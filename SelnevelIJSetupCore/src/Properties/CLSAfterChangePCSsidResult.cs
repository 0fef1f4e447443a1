/*
 * Result of CheckConnectCLSPrinterAndInternetEnable; Empty, being zero, is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSAfterChangePCSsidResult
    {
        Empty,
        Success,
        NotFound,
        InternetDisabled,
    }
}
