namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Outcome of a CLS step; the failure values name the step where the flow stopped.
    /// </summary>
    public enum CLSProcessResult
    {
        Empty,
        NonExecutionableEnvironment,
        ClsDetectionFailed,
        ClsConnectionFailed,
        ApSearchByPrinterFailed,
        CommunicationFailed,
        ApSearchByPrinterSuccess,
        SendApInfoSuccess,
        SendApInfoFailed,
        ReserveInfraInfoFailed,
    }
}
