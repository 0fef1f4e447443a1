/*
 * Returned by ConnectAndApSearchByPrinter and SendApInfoToPrinter; Success lies amid failure
 * members, so test equality, not numeric order.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSProcessResult
    {
        Empty,
        InitializeClsFail,
        ClsExistenceCheckFail,
        GetIpOrByeAndwaitingStateFail,
        SearchApFailed,
        Failed_GetInfo,
        Success,
        Failed_SetInfo,
        ReserveInfraInfoToClsPrinterFail,
        Failed_ReserveInfraInfo,
    }
}
