using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Wraps host network interface operations. Methods returning int use three ranges: a negative
    /// value is an error code, zero means the call completed but found nothing, and a positive
    /// value is the number of entries returned in the out list. Test the sign before reading the
    /// list. Ping instead returns only 0 for no response or 1 for a response. The password getters
    /// return secret strings, so their output should not be logged. BackupIpv4ManualAddress is
    /// paired with RestoreIpv4ManualAddress, and DisableNetworkLocationWizard is paired with
    /// RestoreNetworkLocationWizard. Call each restore after the related change so the host is left
    /// as it was found, including on error paths. ConnectAp with isTemporary set to false connects
    /// permanently rather than temporarily. SetTimeout applies only to the operation named by its
    /// type argument.
    /// </summary>
    public interface ICnwidifWrapper
    {
        /// <summary>
        /// Set timeout during operation.
        /// </summary>
        /// <param name="timeoutMillis">timeout time(millisecond)</param>
        /// <param name="type">target operation.</param>
        /// <returns>error code.</returns>
        CnwidifError SetTimeout(uint timeoutMillis, CnwidifTimeoutCode type);

        /// <summary>
        /// Get network interface information.
        /// </summary>
        /// <param name="ifInfos">network interface information.</param>
        /// <returns>negative number:error code, 0:Processing completed but No information acquired. 1 or more:number of obtained information</returns>
        int GetIfInfo(out List<ICnwidifIfInfo> ifInfos);

        /// <summary>
        /// Get AP information.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssid">SSID string.</param>
        /// <param name="apInfos">AP information.</param>
        /// <returns>negative number:error code, 0:Processing completed but No information acquired. 1 or more:number of obtained information</returns>
        int GetApInfo(uint ifIndex, string ssid, out List<ICnwidifApInfo> apInfos);

        /// <summary>
        /// Get security information.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID string.</param>
        /// <param name="outSecurityList">security information.</param>
        /// <returns>negative number:error code, 0:Processing completed but No information acquired. 1 or more:number of obtained information</returns>
        int GetSecurity(uint ifIndex, string ssidStr, out List<CnwidifSecurityCode> outSecurityList);

        /// <summary>
        /// Get password against wireless network.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID string.</param>
        /// <param name="outPassword">WPA or WPA2 password(secret string).</param>
        /// <returns>Error code.</returns>
        CnwidifError GetPassword(uint ifIndex, string ssidStr, out string outPassword);

        /// <summary>
        /// Get password against WEP network.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID string.</param>
        /// <param name="outPassword">WEP password (secret string).</param>
        /// <param name="outKeyIndex">WEP key index</param>
        /// <returns>Error code.</returns>
        CnwidifError GetWepPassword(uint ifIndex, string ssidStr, out string outPassword, out int outKeyIndex);

        /// <summary>
        /// Connect AP.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID.</param>
        /// <param name="bssidStr">BSSID.</param>
        /// <param name="password">Password(secret string).</param>
        /// <param name="isTemporary">If true connect temporarily,If false connect permanently.</param>
        /// <returns>Error code.</returns>
        CnwidifError ConnectAp(uint ifIndex, string ssidStr, string bssidStr, string password, bool isTemporary);

        /// <summary>
        /// Disconnect AP.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <returns>error code.</returns>
        CnwidifError DisconnectAp(uint ifIndex);

        /// <summary>
        /// Lease DHCP v4.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <returns>error code.</returns>
        CnwidifError DhcpV4LeaseObtain(uint ifIndex);

        /// <summary>
        /// Enable DHCP v4.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <returns>error code.</returns>
        CnwidifError EnableDhcpV4(uint ifIndex);

        /// <summary>
        /// Backup ip v4 address.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <returns>error code.</returns>
        CnwidifError BackupIpv4ManualAddress(uint ifIndex);

        /// <summary>
        /// Restore ip v4 address.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <returns>error code.</returns>
        CnwidifError RestoreIpv4ManualAddress(uint ifIndex);

        /// <summary>
        /// Ping.
        /// </summary>
        /// <param name="ipAddressStr">IP address of a check target.</param>
        /// <returns>0:No response 1:Response available</returns>
        int Ping(string ipAddressStr);

        /// <summary>
        /// Disable Network Location Wizard.
        /// </summary>
        /// <returns>error code.</returns>
        CnwidifError DisableNetworkLocationWizard();

        /// <summary>
        /// Restore Network Location Wizard.
        /// </summary>
        /// <returns>error code.</returns>
        CnwidifError RestoreNetworkLocationWizard();

        /// <summary>
        /// Get wireless signal quality.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID.</param>
        /// <param name="outSignalQualityList">wireless signal quality.</param>
        /// <returns>negative number:error code, 0:Processing completed but No information acquired. 1 or more:number of obtained information</returns>
        int GetSignalQuality(uint ifIndex, string ssidStr, out List<int> outSignalQualityList);
    }
}
