using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// Makes access points from the scans of the PC and of a printer; null for no scan result.
    /// </summary>
    public static class AccessPointFactory
    {
        /// <summary>
        /// An access point the PC saw on nic, with the PC's profile and connection info for its SSID when it has them.
        /// </summary>
        public static IAccessPoint CreateAccessPoint(ICnwidifApInfo apInfo, ICnwidssSetupProfileInfo profile, ICnwidssSetupNicInfo nicInfo, INic nic)
        {
            return apInfo == null ? null : new AccessPoint(apInfo, profile, nicInfo, nic);
        }

        /// <summary>
        /// An access point a printer saw.
        /// </summary>
        public static IAccessPoint CreateAccessPoint(ICnwidssSetupApSearchResultInfo result)
        {
            return result == null ? null : new AccessPoint(result);
        }
    }
}
