namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Log level.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// None log.
        /// </summary>
        None,

        /// <summary>
        /// Only error/fatal level log.
        /// </summary>
        Error,

        /// <summary>
        /// Only error/fatal/warning level log.
        /// </summary>
        Warn,

        /// <summary>
        /// error/fatal/warning/info level log.
        /// </summary>
        Info,

        /// <summary>
        /// All log.
        /// </summary>
        Verbose
    };
}
