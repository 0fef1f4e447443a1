namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Setup processed - User dot 11 setup BSSID object.
    /// </summary>
    public interface ICnwidssSetupUserDot11SetupBssid
    {
        /// <summary>
        /// Dot 11 Setup BSS ID string.
        /// </summary>
        string Dot11SetupBssidStr { get; set; }
    }
}
