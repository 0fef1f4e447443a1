/*
 * Wraps calls into a native network-setup library and turns the text it returns into managed setup
 * objects. Each native call that yields text returns a pointer, which TakeText copies and frees.
 * CnwidssMethod.ParseRecords splits that text into key/value records, and CnwidssMethod.Fill loads
 * a record into either a Tag struct or a setup object. For profiles, Dot11 support and
 * reserved-SSID or infra-mode data, the Tag struct is then passed to a constructor in the first
 * namespace, which converts byte fields to strings. Most public methods come in pairs that call
 * the same native entry point and differ only in a trailing bool, and overloads without a NIC
 * index pass 0.
 */
namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    ///  プロファイル情報
    /// </summary>
    [Serializable]
    internal class CnwidssSetupProfileInfo : ICnwidssSetupProfileInfo
    {
        /// <summary>
        /// Host カードのインデックス
        /// </summary>
        public int HostNicIndex { get; set; }

        /// <summary>
        /// プロファイル名
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// SSID
        /// </summary>
        public string Dot11Ssid { get; set; }

        /// <summary>
        /// 認証方式
        /// </summary>
        public int Dot11Authentication { get; set; }

        /// <summary>
        /// 暗号方式
        /// </summary>
        public int Dot11Encryption { get; set; }

        /// <summary>
        /// キー
        /// </summary>
        public string Dot11Key { get; set; }

        /// <summary>
        /// 暗号化した後のキー
        /// </summary>
        public string Dot11EncryptKey { get; set; }

        /// <summary>
        /// IsPassPhrase
        /// </summary>
        public bool IsPassPhrase { get; set; }

        /// <summary>
        /// DOT11 Key size.
        /// </summary>
        public int Dot11KeySize { get; set; }

        /// <summary>
        /// DOT11 Wep key Pid.
        /// </summary>
        public int Dot11WepKeyPid { get; set; }

        /// <summary>
        /// CnwidssSetupProfileInfoのインスタンスの新規作成（コンストラクタ）
        /// </summary>
        /// <param name="iInfo">プロファイル情報の情報
        /// （byte列、文字列がマーシャリングされているため、変換が必要）</param>
        public CnwidssSetupProfileInfo(CnwidssMethod.TagSetupProfileInfo iInfo)
        {
            // These fields are copied as they arrive, while the SSID and the key are converted
            // from byte arrays.
            this.HostNicIndex = iInfo.HostNicIndex;
            this.ProfileName = iInfo.ProfileName;
            // The SSID arrives as a byte array and is decoded as UTF-8 by the shared helper.
            this.Dot11Ssid = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Ssid);
            this.Dot11Authentication = iInfo.Dot11Authentication;
            this.Dot11Encryption = iInfo.Dot11Encryption;
            this.Dot11EncryptKey = iInfo.Dot11EncryptKey;
            this.IsPassPhrase = iInfo.IsPassPhrase;
            this.Dot11KeySize = iInfo.Dot11KeySize;
            this.Dot11WepKeyPid = iInfo.Dot11WepKeyPid;

            // How the key bytes are read depends on the passphrase flag: a passphrase is readable
            // text, and any other key is shown as hexadecimal.
            if (this.IsPassPhrase)
            {
                // The bytes are decoded as ASCII and cut at the first NUL, so the zero padding
                // after the text is dropped. For example, bytes 'a','b',0,0 give "ab". If the
                // buffer has no NUL, the whole decoded buffer is kept.
                this.Dot11Key = Encoding.ASCII.GetString(iInfo.Dot11Key).Split('\0').ElementAtOrDefault(0);
            }
            else
            {
                // BitConverter.ToString writes each byte as two hex digits joined by dashes. With
                // the dashes removed, Dot11KeySize * 2 characters cover exactly the first
                // Dot11KeySize bytes. For example, bytes 0A,1B,FF with size 2 give "0A1BFF", which
                // is cut to "0A1B". A size larger than the buffer, or a negative size, makes
                // Substring throw, so the catch runs and Dot11Key is never assigned.
                try
                {
                    // Dot11 Key only required to copy "Dot11KeySize"
                    this.Dot11Key = BitConverter.ToString(iInfo.Dot11Key).Replace(
                        "-",
                        string.Empty).Substring(0, this.Dot11KeySize * 2);
                }
                catch
                {
                    // キー設定が不正な場合は復旧する手段が無いため、Tagと値を出力したら無視する。
                    CrossModelHandler.TraceLog("CnwidssSetupProfileInfo Create Error"); 
                    // Only the SSID and the key size are logged, never the key bytes. The size is
                    // formatted with the invariant culture so the log text does not depend on the
                    // machine's locale.
                    CrossModelHandler.TraceLog("Dot11Ssid:" + Dot11Ssid + " Dot11KeySize:" + Dot11KeySize.ToString(CultureInfo.InvariantCulture)); 
                }
            }
        }
    }

    /// <summary>
    /// Dot11 Support情報
    /// </summary>
    internal class CnwidssSetupDot11SupportInfo : ICnwidssSetupDot11SupportInfo
    {
        /// <summary>
        /// Dot11 Support情報
        /// </summary>
        public byte[] Dot11SupportInfoValidOctet { get; set; }

        /// <summary>
        /// Dot11 Support情報
        /// </summary>
        public byte[] Dot11SupportInfoData { get; set; }

        /// <summary>
        /// CnwidssSetupDot11SupportInfoのインスタンスの新規作成（コンストラクタ）
        /// </summary>
        /// <param name="iInfo">モード情報
        /// （byte列、文字列がマーシャリングされているため、変換が必要）</param>
        public CnwidssSetupDot11SupportInfo(CnwidssMethod.TagSetupDot11SupportInfo iInfo)
        {
            // Both arrays are stored by reference and are not copied, so this object shares them
            // with the Tag struct it was built from.
            this.Dot11SupportInfoValidOctet = iInfo.Dot11SupportInfoValidOctet;
            this.Dot11SupportInfoData = iInfo.Dot11SupportInfoData;
        }
    }

    /// <summary>
    /// インフラネットワーク用の予約済みSSID情報
    /// </summary>
    internal class CnwidssSetupInfraReservedSsidInfo : ICnwidssSetupInfraReservedSsidInfo
    {
        /// <summary>
        /// SSID
        /// </summary>
        public string Dot11InfraReservedSsid { get; set; }

        /// <summary>
        /// 認証方式
        /// </summary>
        public int Dot11InfraReservedAuthentication { get; set; }

        /// <summary>
        /// CnwidssSetupInfraReservedSsidInfoのインスタンスの新規作成（コンストラクタ）
        /// </summary>
        /// <param name="iInfo">プロファイル情報の情報
        /// （byte列、文字列がマーシャリングされているため、変換が必要）</param>
        public CnwidssSetupInfraReservedSsidInfo(CnwidssMethod.TagSetupInfraReservedSsidInfo iInfo)
        {
            // The reserved SSID is decoded from bytes as UTF-8, and the authentication value is
            // kept as the raw integer.
            this.Dot11InfraReservedSsid = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11InfraReservedSsid);
            this.Dot11InfraReservedAuthentication = iInfo.Dot11InfraReservedAuthentication;
        }
    }

    /// <summary>
    /// インフラネットワーク(<see cref="CnwdefNetworkModeDot11.InfraMode"/>)、
    /// 指定するネットワーク(<see cref="CnwdefNetworkSelect.WithReserved"/>)用の情報
    /// </summary>
    internal class CnwidssSetupInfraModeWithReservedInfo : ICnwidssSetupInfraModeWithReservedInfo, ICnwidssSetupInfraCommonInfo
    {
        /// <summary>
        /// ネットワークの選択(WithReserved)でInfraMode時に使用する暗号用キー
        /// </summary>
        public string Dot11InfraWpaPasskey { get; set; }

        /// <summary>
        /// ネットワークの選択(WithReserved)でInfraMode時に使用する暗号用キー(255文字)
        /// </summary>
        public string Dot11InfraWpaPasskey255 { get; set; }

        /// <summary>
        /// DHCPの設定
        /// </summary>
        public int DhcpState { get; set; }

        /// <summary>
        /// Ipv4ManualAddress
        /// </summary>
        public string Ipv4ManualAddressStr { get; set; }

        /// <summary>
        /// Ipv4ManualNetMaskAddress
        /// </summary>
        public string Ipv4ManualNetMaskAddressStr { get; set; }

        /// <summary>
        /// Ipv4ManualRouterAddress
        /// </summary>
        public string Ipv4ManualRouterAddressStr { get; set; }

        /// <summary>
        /// Ipv6State
        /// </summary>
        public int Ipv6State { get; set; }

        /// <summary>
        /// Ipv6 Dhcp6State
        /// </summary>
        public int Ipv6Dhcp6State { get; set; }

        /// <summary>
        /// Ipv6 Stateless
        /// </summary>
        public int Ipv6StatelessState { get; set; }

        /// <summary>
        /// Ipv6 Manual
        /// </summary>
        public int Ipv6ManualState { get; set; }

        /// <summary>
        /// Ipv6ManualAddress
        /// </summary>
        public string Ipv6ManualAddress { get; set; }

        /// <summary>
        /// Ipv6ManualPrefixlen
        /// </summary>
        public int Ipv6ManualPrefixlen { get; set; }

        /// <summary>
        /// Ipv6ManualRouterAddress
        /// </summary>
        public string Ipv6ManualRouterAddress { get; set; }

        /// <summary>
        /// Ipv6ManualRouterPrefixlen
        /// </summary>
        public int Ipv6ManualRouterPrefixlen { get; set; }

        /// <summary>
        /// ドット11モード
        /// </summary>
        public int Dot11Mode { get; set; }

        /// <summary>
        /// CnwidssSetupInfraModeWithReservedInfoのインスタンスの新規作成（コンストラクタ）
        /// </summary>
        /// <param name="iInfo">モード情報
        /// （byte列、文字列がマーシャリングされているため、変換が必要）</param>
        public CnwidssSetupInfraModeWithReservedInfo(CnwidssMethod.TagSetupInfraModeWithReservedInfo iInfo)
        {
            // Unlike the profile and reserved-SSID constructors, every field here is assigned
            // directly with no byte conversion. The two passkey fields drop "Reserved" from their
            // Tag names.
            this.Dot11InfraWpaPasskey = iInfo.Dot11InfraReservedWpaPasskey;
            this.Dot11InfraWpaPasskey255 = iInfo.Dot11InfraReservedWpaPasskey255;
            this.DhcpState = iInfo.DhcpState;
            this.Ipv4ManualAddressStr = iInfo.Ipv4ManualAddressStr;
            this.Ipv4ManualNetMaskAddressStr = iInfo.Ipv4ManualNetMaskAddressStr;
            this.Ipv4ManualRouterAddressStr = iInfo.Ipv4ManualRouterAddressStr;
            this.Ipv6State = iInfo.Ipv6State;
            this.Ipv6Dhcp6State = iInfo.Ipv6Dhcp6State;
            this.Ipv6StatelessState = iInfo.Ipv6StatelessState;
            this.Ipv6ManualState = iInfo.Ipv6ManualState;
            this.Ipv6ManualAddress = iInfo.Ipv6ManualAddress;
            this.Ipv6ManualPrefixlen = iInfo.Ipv6ManualPrefixlen;
            this.Ipv6ManualRouterAddress = iInfo.Ipv6ManualRouterAddress;
            this.Ipv6ManualRouterPrefixlen = iInfo.Ipv6ManualRouterPrefixlen;
            this.Dot11Mode = iInfo.Dot11Mode;
        }
    }
}

namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Net.Cnwidss.Properties;

    /// <summary>
    /// Wraps cnwidss.dll: the printer's advanced settings, cableless setup, and this PC's network
    /// interfaces, access points and profiles.
    /// </summary>
    public class CnwidssWrapper : DllWrapperBase, ICnwidssWrapper
    {
        /// <summary>
        /// The flags enum is passed to the native call as its int value.
        /// </summary>
        public CnwidssError OptSetting(CnwidssSettingFlag settingFlags, uint settingInfo)
        {
            return NativeMethods.CNWIDSS_OptSetting((int)settingFlags, settingInfo);
        }

        /// <summary>
        /// Leaves the NIC index at 0 and reads over IPv4.
        /// </summary>
        public CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class
        {
            return this.GetInfo(ipAddressStr, macAddressStr, 0, out oInfo);
        }

        /// <summary>
        /// T chooses two things: the record name requested from the DLL, through InfoName, and the
        /// object that GetInfoCore builds from the reply.
        /// </summary>
        public CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            return GetInfoCore(ipAddressStr, macAddressStr, nicIndex, false, out oInfo);
        }

        /// <summary>
        /// Same as the IPv4 overload, but with NIC index 0 and the IPv6 flag set.
        /// </summary>
        public CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class
        {
            return this.GetInfoByIpv6(ipAddressStr, macAddressStr, 0, out oInfo);
        }

        /// <summary>
        /// Differs from GetInfo only in passing true as the IPv6 flag to GetInfoCore.
        /// </summary>
        public CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            return GetInfoCore(ipAddressStr, macAddressStr, nicIndex, true, out oInfo);
        }

        /// <summary>
        /// The record name and the serialized text both come from the type argument T, not from the
        /// runtime type of the object passed in. For example, SetInfo&lt;ICnwidssSetupInfraInfo&gt;
        /// sends the name "InfraInfo" even when the object is a derived class.
        /// </summary>
        public CnwidssError SetInfo<T>(string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            return NativeMethods.CNWIDSS_SetInfo(ipAddressStr, macAddressStr, currentConnectMode, InfoName(typeof(T)), CnwidssMethod.ToText(iCnwidssInfo, typeof(T)), nicIndex, false);
        }

        /// <summary>
        /// Same request as SetInfo, except the last native argument is true for IPv6.
        /// </summary>
        public CnwidssError SetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            return NativeMethods.CNWIDSS_SetInfo(ipAddressStr, macAddressStr, currentConnectMode, InfoName(typeof(T)), CnwidssMethod.ToText(iCnwidssInfo, typeof(T)), nicIndex, true);
        }

        /// <summary>
        /// The count is passed to the DLL unchanged. The IPv4 and IPv6 variants share
        /// GetApSearchInfoListCore.
        /// </summary>
        public CnwidssError GetApSearchInfoList(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            return GetApSearchInfoListCore(ipAddressStr, macAddressStr, count, nicIndex, false, out apSearchResultInfoList);
        }

        public CnwidssError GetApSearchInfoListByIpv6(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            return GetApSearchInfoListCore(ipAddressStr, macAddressStr, count, nicIndex, true, out apSearchResultInfoList);
        }

        /// <summary>
        /// The frequency band is passed to the DLL as its int value, and the final false selects
        /// IPv4.
        /// </summary>
        public CnwidssError ApSearchExecuteWithParams(string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            // No channel means every channel of the band (-1).
            return NativeMethods.CNWIDSS_ApSearchExecuteWithParams(ipAddressStr, macAddressStr, ssid, bSsid, channel ?? -1, (int)supportFrequencyBand, nicIndex, false);
        }

        /// <summary>
        /// Identical to the IPv4 search except that true is passed as the last argument.
        /// </summary>
        public CnwidssError ApSearchExecuteWithParamsByIpv6(string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            return NativeMethods.CNWIDSS_ApSearchExecuteWithParams(ipAddressStr, macAddressStr, ssid, bSsid, channel ?? -1, (int)supportFrequencyBand, nicIndex, true);
        }

        /// <summary>
        /// The address text is copied and released whatever the result code is. It comes back as
        /// null if the DLL gave no pointer.
        /// </summary>
        public CnwidssError ConnectCLS(int nicIndex, string ssid, string bssid, out string oIpAddress)
        {
            var result = NativeMethods.CNWIDSS_ConnectCLS(nicIndex, ssid, bssid, false, out var ipAddress);
            oIpAddress = TakeText(ipAddress);
            return result;
        }

        /// <summary>
        /// Calls the same native function as ConnectCLS, with true as the flag that ConnectCLS sets
        /// to false.
        /// </summary>
        public CnwidssError ConnectCLSWithoutDhcpChange(int nicIndex, string ssid, string bssid, out string oIpAddress)
        {
            var result = NativeMethods.CNWIDSS_ConnectCLS(nicIndex, ssid, bssid, true, out var ipAddress);
            oIpAddress = TakeText(ipAddress);
            return result;
        }

        /// <summary>
        /// A null connect info returns to the access point the PC was connected to before ConnectCLS.
        /// </summary>
        public CnwidssError DisConnectCLS(ICnwidssSetupClsConnectInfo clsConnectInfo)
        {
            // The connect info is serialized as ICnwidssSetupClsConnectInfo before being sent, and
            // false is passed as the DHCP flag.
            return NativeMethods.CNWIDSS_DisConnectCLS(CnwidssMethod.ToText(clsConnectInfo, typeof(ICnwidssSetupClsConnectInfo)), false);
        }

        /// <summary>
        /// Calls the same native function as DisConnectCLS, with the flag set to true.
        /// </summary>
        public CnwidssError DisConnectCLSWithoutDhcpChange(ICnwidssSetupClsConnectInfo clsConnectInfo)
        {
            return NativeMethods.CNWIDSS_DisConnectCLS(CnwidssMethod.ToText(clsConnectInfo, typeof(ICnwidssSetupClsConnectInfo)), true);
        }

        /// <summary>
        /// The connect type is sent as its int value, and the infra info is serialized as
        /// ICnwidssSetupInfraInfo whatever its runtime type.
        /// </summary>
        public CnwidssError ExecuteCablelessSetup(int nicIndex, string ssid, string bssid, CnwidssCablelessSetupConnectType type, ICnwidssSetupInfraInfo cnwidssInfraInfo)
        {
            return NativeMethods.CNWIDSS_ExecuteCablelessSetup(nicIndex, ssid, bssid, (int)type, CnwidssMethod.ToText(cnwidssInfraInfo, typeof(ICnwidssSetupInfraInfo)));
        }

        /// <summary>
        /// The returned number is the DLL's own count. The list's length comes from the parsed
        /// records, so callers should not assume the two always match.
        /// </summary>
        public int EnumNicInfo(out List<ICnwidssSetupNicInfo> oCnwidssInfoList)
        {
            var count = NativeMethods.CNWIDSS_EnumNicInfo(out var text);
            oCnwidssInfoList = CnwidssMethod.ParseRecords(TakeText(text))
                .Select(r => (ICnwidssSetupNicInfo)CnwidssMethod.Fill(new CnwidssSetupNicInfo(), r)).ToList();
            return count;
        }

        /// <summary>
        /// Returns the DLL's bool result as is, with the timeout and polling wait passed through
        /// unchanged.
        /// </summary>
        public bool ScanAps(uint timeout, uint pollingWaitTime)
        {
            return NativeMethods.CNWIDSS_ScanAps(timeout, pollingWaitTime);
        }

        /// <summary>
        /// Same pattern as EnumNicInfo: the DLL's count is returned, and each record is loaded into
        /// a new CnwidssSetupApInfo.
        /// </summary>
        public int EnumApInfo(out List<ICnwidssSetupApInfo> oCnwidssInfoList)
        {
            var count = NativeMethods.CNWIDSS_EnumApInfo(out var text);
            oCnwidssInfoList = CnwidssMethod.ParseRecords(TakeText(text))
                .Select(r => (ICnwidssSetupApInfo)CnwidssMethod.Fill(new CnwidssSetupApInfo(), r)).ToList();
            return count;
        }

        /// <summary>
        /// Kind 0 selects this listing in EnumProfileInfoCore.
        /// </summary>
        public int EnumProfileInfo(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            return EnumProfileInfoCore(0, out oCnwidssInfoList);
        }

        /// <summary>
        /// Kind 1 is used, and the count is reduced to a bool. A count of 0 or more gives true,
        /// even with an empty list, while -1 gives false.
        /// </summary>
        public bool EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            return EnumProfileInfoCore(1, out oCnwidssInfoList) >= 0;
        }

        /// <summary>
        /// Kind 2 is used, and the DLL's count is returned unchanged.
        /// </summary>
        public int EnumProfileInfoWithoutPassword(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            return EnumProfileInfoCore(2, out oCnwidssInfoList);
        }

        /// <summary>
        /// Returns the native result without interpreting it.
        /// </summary>
        public int Ping(string ipAddressStr)
        {
            return NativeMethods.CNWIDSS_Ping(ipAddressStr);
        }

        /// <summary>
        /// Uses NIC index 0 and IPv4.
        /// </summary>
        public CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName)
        {
            return this.SaveConnectInfo(ipAddressStr, macAddressStr, serialNumberStr, modelName, 0);
        }

        /// <summary>
        /// The final false selects IPv4 in the shared native call.
        /// </summary>
        public CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex)
        {
            return NativeMethods.CNWIDSS_SaveConnectInfo(ipAddressStr, macAddressStr, serialNumberStr, modelName, nicIndex, false);
        }

        /// <summary>
        /// Uses NIC index 0 and IPv6.
        /// </summary>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName)
        {
            return this.SaveConnectInfoByIpv6(ipAddressStr, macAddressStr, serialNumberStr, modelName, 0);
        }

        /// <summary>
        /// The final true selects IPv6 in the shared native call.
        /// </summary>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex)
        {
            return NativeMethods.CNWIDSS_SaveConnectInfo(ipAddressStr, macAddressStr, serialNumberStr, modelName, nicIndex, true);
        }

        /// <summary>
        /// The model string is passed unchanged, and the DLL's integer is returned as is.
        /// </summary>
        public int GetSetupVersion(string model)
        {
            return NativeMethods.CNWIDSS_GetSetupVersion(model);
        }

        /// <summary>
        /// The record name of a settings interface: its name without "ICnwidssSetup".
        /// </summary>
        private static string InfoName(Type type)
        {
            // The prefix check is ordinal, so it is case- and culture-exact. For example,
            // ICnwidssSetupDot11SupportInfo becomes "Dot11SupportInfo". A name without the exact
            // prefix is returned whole.
            return type.Name.StartsWith("ICnwidssSetup", StringComparison.Ordinal) ? type.Name.Substring("ICnwidssSetup".Length) : type.Name;
        }

        /// <summary>
        /// Copies the text the DLL returned and releases it; IntPtr.Zero gives null.
        /// </summary>
        private static string TakeText(IntPtr text)
        {
            // A zero pointer means the DLL returned no text, so there is nothing to read or free.
            if (text == IntPtr.Zero)
            {
                return null;
            }

            // The string is read as UTF-16 up to its terminator before the buffer is freed.
            // Reversing the order would read freed memory, and after this call the pointer must
            // not be used again.
            var str = Marshal.PtrToStringUni(text);
            NativeMethods.CNWIDSS_FreeText(text);
            return str;
        }

        private static CnwidssError GetInfoCore<T>(string ipAddressStr, string macAddressStr, uint nicIndex, bool isIpv6, out T oInfo) where T : class
        {
            // oInfo has to be assigned on every path, so it starts as null and stays null if the
            // call fails early.
            oInfo = null;
            var result = NativeMethods.CNWIDSS_GetInfo(ipAddressStr, macAddressStr, nicIndex, isIpv6, InfoName(typeof(T)), out var text);
            // A non-OK code is returned before any parsing, leaving oInfo null.
            if (result != CnwidssError.Cnwidss_E_OK)
            {
                return result;
            }

            // Only the first record is used. Null or empty text gives an empty dictionary, so Fill
            // finds no keys and the target keeps its default values.
            var record = CnwidssMethod.ParseRecords(TakeText(text)).FirstOrDefault() ?? new Dictionary<string, string>();
            object info;
            // Three interfaces are built by filling a Tag struct and passing it to a converting
            // constructor. Any other T is filled directly into a CnwidssSetupInfo.
            if (typeof(T) == typeof(ICnwidssSetupDot11SupportInfo))
            {
                info = new CnwidssSetupDot11SupportInfo(CnwidssMethod.Fill(new CnwidssMethod.TagSetupDot11SupportInfo(), record));
            }
            else if (typeof(T) == typeof(ICnwidssSetupInfraReservedSsidInfo))
            {
                info = new CnwidssSetupInfraReservedSsidInfo(CnwidssMethod.Fill(new CnwidssMethod.TagSetupInfraReservedSsidInfo(), record));
            }
            else if (typeof(T) == typeof(ICnwidssSetupInfraModeWithReservedInfo))
            {
                info = new CnwidssSetupInfraModeWithReservedInfo(CnwidssMethod.Fill(new CnwidssMethod.TagSetupInfraModeWithReservedInfo(), record));
            }
            else
            {
                info = CnwidssMethod.Fill(new CnwidssSetupInfo(), record);
            }

            // The cast with "as" yields null when the built object does not implement T. In that
            // case NotSupported_CnwIdSS is returned in place of the OK code, and oInfo stays null.
            oInfo = info as T;
            return oInfo == null ? CnwidssError.NotSupported_CnwIdSS : result;
        }

        private static CnwidssError GetApSearchInfoListCore(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, bool isIpv6, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            // The list is built from whatever text came back, whatever the result code, and then
            // the DLL's result is returned.
            var result = NativeMethods.CNWIDSS_GetApSearchInfoList(ipAddressStr, macAddressStr, count, nicIndex, isIpv6, out var text);
            apSearchResultInfoList = CnwidssMethod.ParseRecords(TakeText(text))
                .Select(r => (ICnwidssSetupApSearchResultInfo)CnwidssMethod.Fill(new CnwidssSetupApSearchResultInfo(), r)).ToList();
            return result;
        }

        private static int EnumProfileInfoCore(int kind, out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            // Each record is filled into a TagSetupProfileInfo and passed through the profile
            // constructor. That step decodes the SSID and reads the key as ASCII text or hex,
            // depending on IsPassPhrase.
            var count = NativeMethods.CNWIDSS_EnumProfileInfo(kind, out var text);
            oCnwidssInfoList = CnwidssMethod.ParseRecords(TakeText(text))
                .Select(r => (ICnwidssSetupProfileInfo)new CnwidssSetupProfileInfo(CnwidssMethod.Fill(new CnwidssMethod.TagSetupProfileInfo(), r))).ToList();
            return count;
        }
    }
}
