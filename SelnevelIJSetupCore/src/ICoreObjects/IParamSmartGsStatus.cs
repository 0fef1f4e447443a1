namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// A state the printer reports while SmartGS runs.
    /// </summary>
    public interface IParamSmartGsStatus
    {
        /// <summary>The printer setup's main status.</summary>
        string StatusName { get; }

        /// <summary>The support code the printer reports with it.</summary>
        string CurrentSupportCode { get; }

        /// <summary>Whether the printer reports processing (its processing status).</summary>
        bool IsProcessing { get; }

        /// <summary>The processing's total and remaining, in the printer's processing unit (0 when not reported).</summary>
        int ProcessingTotal { get; }

        int ProcessingRemain { get; }
    }
}
