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
    }
}
