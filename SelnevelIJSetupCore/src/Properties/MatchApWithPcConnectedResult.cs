/*
 * Match levels ordered from SSID and BSSID match down to no SSID match.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum MatchApWithPcConnectedResult
    {
        Empty,
        SsidAndBssidMatched,
        SsidMatchedAndCompatibleAuthentication,
        OnlySsidMatched,
        NoSsidMatched,
    }
}
