namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Dot11 Support Info.
    /// </summary>
    public interface ICnwidssSetupDot11SupportInfo
    {
        /// <summary>
        /// Valid Octet.
        /// </summary>
        byte[] Dot11SupportInfoValidOctet { get; set; }

        /// <summary>
        /// Dot11 Support Info.
        /// </summary>
        byte[] Dot11SupportInfoData { get; set; }
    }
}
