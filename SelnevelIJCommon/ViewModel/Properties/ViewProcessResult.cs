namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Results that view model processes return and the activity history records for the route
    /// navigators. The framework carries these values and reads none of them. The files name
    /// success, failure and cancel under several names; each synonym is the same value.
    /// </summary>
    public enum ViewProcessResult
    {
        None,
        Success,
        Failure,
        Cancel,
        FailOthers,
        CancelProcessCompleted,
        AutoGoNext,
        NegativeEnd,
        NO_OP,
        RetryOrNoOp,
        RetryRemoteUI,
        Normal = Success,
        Passed = Success,
        Abnormal = Failure,
        Failed = Failure,
        Error = Failure,
        Cancelled = Cancel,
    }
}
