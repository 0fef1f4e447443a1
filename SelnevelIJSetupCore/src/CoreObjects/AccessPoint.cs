using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// A Wi-Fi access point, seen by the PC (cnwidif, with the PC's profile for it) or by a printer (cnwidss).
    /// Authentication codes are cnwidss's, which <see cref="ApPassAuthentication"/> numbers alike.
    /// </summary>
    internal class AccessPoint : IAccessPoint
    {
        internal AccessPoint(ICnwidifApInfo apInfo, ICnwidssSetupProfileInfo profile, ICnwidssSetupNicInfo nicInfo, INic nic)
        {
            Ssid = apInfo.SsidStr;
            MacAddress = apInfo.BssidStr;
            Channel = apInfo.Channel;
            Rssi = apInfo.Rssi;
            Frequency = GetFrequency(Channel);
            // The PC's profile wins over the NIC information. With neither, the authentication is
            // Unknown.
            var authentication = profile?.Dot11Authentication ?? nicInfo?.Dot11Authentication;
            Authentication = authentication.HasValue ? (ApPassAuthentication)authentication.Value : ApPassAuthentication.Unknown;
            Encryption = profile?.Dot11Encryption ?? nicInfo?.Dot11Encryption;
            // The signal level comes only from the NIC information; without it the level is 0.
            SignalLevel = nicInfo?.Dot11SignalLevel ?? 0;
            ExistProfile = profile != null;
            Profile = profile;
            ConnectNic = nic;
            // Matched by SSID only, so access points sharing a name all count as connected. With
            // no NIC this is false unless Ssid is null too.
            IsConnected = nic?.ConnectSsid == Ssid;
        }

        /// <summary>
        /// A printer-seen access point has no RSSI, profile or NIC, so IsConnected and ExistProfile
        /// start false.
        /// </summary>
        internal AccessPoint(ICnwidssSetupApSearchResultInfo result)
        {
            Ssid = result.Dot11APSearchResultSsid;
            MacAddress = result.Dot11APSearchResultBssidStr;
            Channel = (uint)result.Dot11APSearchResultChannel;
            Frequency = GetFrequency(Channel);
            Authentication = (ApPassAuthentication)result.Dot11APSearchResultAuthentication;
            Encryption = result.Dot11APSearchResultEncryption;
            SignalLevel = result.Dot11APSearchResultSignalLevel;
        }

        public string Ssid { get; }

        public string MacAddress { get; }

        public bool IsConnected { get; set; }

        public ApPassAuthentication Authentication { get; }

        public int? Encryption { get; }

        public int SignalLevel { get; set; }

        public uint Channel { get; }

        public int Rssi { get; }

        public WifiFrequencyBand Frequency { get; }

        public bool ExistProfile { get; }

        public ICnwidssSetupProfileInfo Profile { get; }

        public INic ConnectNic { get; }

        public string EnteredPassword { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"{Ssid}:{MacAddress}:{Channel}:{Authentication}";
        }

        /// <summary>
        /// Channels 1-14 are 2.4 GHz, 32 and above 5 GHz.
        /// </summary>
        private static WifiFrequencyBand GetFrequency(uint channel)
        {
            // Channel 6 gives 2.4 GHz and 36 gives 5 GHz. Channel 0 and channels 15 to 31 give
            // Empty.
            if (channel >= 1 && channel <= 14)
            {
                return WifiFrequencyBand._24GHz;
            }

            return channel >= 32 ? WifiFrequencyBand._5GHz : WifiFrequencyBand.Empty;
        }
    }
}
