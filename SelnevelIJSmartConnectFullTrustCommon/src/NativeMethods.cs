namespace Selnevel.IJ.SmartConnect.FullTrust.Common
{
    /// <summary>
    /// Status codes where 0 means success and every failure is negative. No member has the value
    /// -9, so a raw -9 cast to this type prints as a bare number.
    /// </summary>
    public enum CNmpu2Error
    {
        /// <summary>Operation performed successfully.</summary>
        Success = 0,

        /// <summary>Fatal error occurred while operation.</summary>
        Fatal = -1,

        /// <summary>The Transfer If type is Unknown.</summary>
        UnknownIFType = -2,

        /// <summary>The session handle is invalid.</summary>
        InvalidHandle = -3,

        InvalidOperation = -4,

        /// <summary>The IP address is invalid.</summary>
        InvalidIPFormat = -5,

        /// <summary>Failed to resolve destination host's IP address</summary>
        FailedToResolve = -6,

        /// <summary>Failed to connect to destination host</summary>
        FailedToConnect = -7,

        /// <summary>The # of sessions that want to open is exceed the # of sessions that could be opened</summary>
        TooMatchSession = -8,

        /// <summary>There is Confliction with the operation start</summary>
        OperationConflicted = -10,

        /// <summary>Failed to Send Data</summary>
        WritingTimeout = -11,

        /// <summary>TimeOut during a communication.</summary>
        ReadingTimeout = -12,

        /// <summary>The connection was aborted.</summary>
        ConnectionAborted = -13,

        /// <summary>The input data is Invalid</summary>
        InvalidParameter = -14,

        /// <summary>The Phandle option type is unknown.</summary>
        UnknownOptionType = -15,

        /// <summary>The buffer that was provided is too small.</summary>
        InsufficientBuffer = -16,

        /// <summary>SSL failed to validate the certificate</summary>
        SslFailedToValidateCertificate = -17,

        /// <summary>URL not found</summary>
        UrlNotFound = -18,

        /// <summary>Access to the url is forbidden</summary>
        Forbidden = -19,

        /// <summary>Inappropriate error.</summary>
        Fatal2 = -99,
    }

    /// <summary>
    /// The values are set explicitly, so reordering or inserting members does not change the
    /// numbers already assigned.
    /// </summary>
    public enum FileFormat
    {
        /// <summary>JPEG format</summary>
        JPEG = 0,

        /// <summary>PNG format</summary>
        PNG = 1,

        /// <summary>PDF format</summary>
        PDF = 2,
    }
}
