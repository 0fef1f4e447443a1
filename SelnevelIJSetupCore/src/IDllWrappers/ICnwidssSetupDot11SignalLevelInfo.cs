namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Signal level information.
    /// </summary>
    public interface ICnwidssSetupDot11SignalLevelInfo
    {
        /// <summary>
        /// Infrastructure signal level.
        /// </summary>
        int Dot11InfraSignalLevel { get; set; }
    }
}
