namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// APsearch Info object.
    /// </summary>
    public interface ICnwidssSetupApSearchInfo
    {
        /// <summary>
        /// APsearch supported.
        /// </summary>
        int Dot11APSearchSupport { get; set; }

        /// <summary>
        /// BSSID supported.
        /// </summary>
        int Dot11APSearchSetBSSIDSupport { get; set; }

        /// <summary>
        /// End time in seconds.
        /// </summary>
        int Dot11APSearchEndTime { get; set; }

        /// <summary>
        /// Search count.
        /// </summary>
        int Dot11APSearchcanResultCount { get; set; }
    }
}
