namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// iiUsError, enum value of output from IiUs
    /// </summary>
    public enum CnwiiusError : int
    {
        /// <summary>
        /// Succeeded in processing.
        /// </summary>
        CNWIIUS_ERROR_SUCCESS,

        /// <summary>
        /// Processing terminated unexpectedly due to some error, etc.
        /// </summary>
        CNWIIUS_ERROR_FATAL = -1,

        /// <summary>
        /// The buffer size secured in advance is insufficient.
        /// </summary>
        CNWIIUS_ERROR_INSUFFICIENT_BUFFER = -2,

        /// <summary>
        /// There was an error in the value obtained during the operation.
        /// </summary>
        CNWIIUS_ERROR_INVALID_PARAMETER = -3,

        /// <summary>
        /// Access is denied.
        /// </summary>
        CNWIIUS_ERROR_ACCESS_DENIED = -4
    }
}
