namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Results that view model processes return and the activity history records for the route
    /// navigators. The framework carries these values and reads none of them.
    /// </summary>
    public enum ViewProcessResult
    {
        None,
        Success,
        Failure,
        Cancel,
        Normal,
        Abnormal,
        Passed,
        Failed,
        FailOthers,
        Error,
        Cancelled,
        CancelProcessCompleted,
        AutoGoNext,
        NegativeEnd,
        NO_OP,
        RetryOrNoOp,
        RetryRemoteUI,
    }
}
