using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// How to talk IVEC to a printer over each port kind.
    /// </summary>
    public class IvecSettingInfo : IIvecSettingInfo
    {
        public IPrinterCommInfo PU2IvecSettingInfo { get; set; }

        public IPrinterCommInfo PU3IvecSettingInfo { get; set; }
    }

    /// <summary>
    /// Timeout (ms) of one exchange, number of tries and wait (ms) between tries.
    /// </summary>
    public class PrinterCommInfo : IPrinterCommInfo
    {
        public int PuConnectionTimeout { get; set; }

        public int PuConnectionTryCount { get; set; }

        public int PuConnectionRetryWaitTime { get; set; }
    }
}
