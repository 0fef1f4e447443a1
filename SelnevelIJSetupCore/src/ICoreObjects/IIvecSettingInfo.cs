namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// How to talk IVEC to a printer over each port kind.
    /// </summary>
    public interface IIvecSettingInfo
    {
        /// <summary>
        /// Over the network (cnmpu2).
        /// </summary>
        IPrinterCommInfo PU2IvecSettingInfo { get; set; }

        /// <summary>
        /// Over USB (cnmpu3).
        /// </summary>
        IPrinterCommInfo PU3IvecSettingInfo { get; set; }
    }

    /// <summary>
    /// Timeout (ms) of one exchange, number of tries and wait (ms) between tries.
    /// </summary>
    public interface IPrinterCommInfo
    {
        int PuConnectionTimeout { get; set; }

        int PuConnectionTryCount { get; set; }

        int PuConnectionRetryWaitTime { get; set; }
    }
}
