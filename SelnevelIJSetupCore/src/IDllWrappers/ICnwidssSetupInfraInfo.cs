namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Infra connect information.
    /// </summary>
    public interface ICnwidssSetupInfraInfo : ICnwidssSetupInfraCommonInfo
    {
        /// <summary>
        /// Supported frequency band and PhyType describe what the printer can use. The members
        /// below describe the infra connection itself.
        /// </summary>
        int Dot11InfraSupportFrequencyBand { get; set; }
        int Dot11InfraSupportPhyType { get; set; }

        /// <summary>
        /// SSID name for Infra mode.
        /// </summary>
        string Dot11InfraSsid { get; set; }

        /// <summary>
        /// Authentication mode for Infra.(Could be DOT11_AUTH_ALGO_80211_OPEN)
        /// </summary>
        int Dot11InfraAuthentication { get; set; }

        /// <summary>
        /// WEP fields apply only when the encryption is WEP. Dot11InfraWepKeyPid selects which of
        /// the four keys is used.
        /// </summary>
        int Dot11InfraEncryption { get; set; }
        int Dot11InfraWepKeyFormat { get; set; }
        int Dot11InfraWepKeyPid { get; set; }
        string Dot11InfraWepKey1 { get; set; }
        string Dot11InfraWepKey2 { get; set; }
        string Dot11InfraWepKey3 { get; set; }
        string Dot11InfraWepKey4 { get; set; }
        int Dot11InfraChannel { get; set; }
    }
}
