using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    ///  CNWIDCSライブラリクラス
    /// </summary>
    [Serializable]
    public class Cnwidcs : ILibraryContext
    {
        #region Fields

        //using OID
        private string CNWIDCS_SNMP_OID_DOT11SUPPORTINFOVALIDOCTET0 = "1.3.6.1.4.1.1602.1.3.2.100.3.1.0";	//!< LM対応情報存在判定フラグオクテット
        /// <summary>
        /// GetSupportAlg asks for this OID in the same v1 request as the valid-flag octet above.
        /// Byte offset 24 of its OCTET STRING value holds the SHA-2 bit that the probe tests.
        /// </summary>
        private string CNWIDCS_SNMP_OID_DOT11SUPPORTINFODATA0 = "1.3.6.1.4.1.1602.1.3.2.100.3.2.0";	//!< LM対応情報
        /// <summary>
        /// This is the first OID that GetPrinterConnectivityInfo queues, so on the v1 path it is
        /// the first request sent. An INTEGER reply to it is reduced to its first octet and boxed
        /// as a byte.
        /// </summary>
        private string CNWIDCS_SNMP_OID_CURRENTCONNECTMODE = "1.3.6.1.4.1.1602.1.3.1.12.0";	//!< 現在の接続方法
        /// <summary>
        /// The three SSID OIDs (Infrastructure, AP Mode, Direct) are the only wireless OIDs that
        /// SnmpV1GetResponse compares by exact string equality, and it decodes them as UTF-8. The
        /// authentication, channel and signal-level OIDs are decoded by their reply syntax alone.
        /// </summary>
        private string CNWIDCS_SNMP_OID_DOT11INFRASSID = "1.3.6.1.4.1.1602.1.3.2.100.10.3.0";	//!< 無線LAN接続情報(Infrastructure)のSSID
        private string CNWIDCS_SNMP_OID_DOT11INFRAAUTHENTICATION = "1.3.6.1.4.1.1602.1.3.2.100.10.6.0";	//!< 無線LAN接続情報(Infrastructure)の認証方式
        private string CNWIDCS_SNMP_OID_DOT11INFRACHANNEL = "1.3.6.1.4.1.1602.1.3.2.100.10.5.0";	//!< 無線LAN接続情報(Infrastructure)のチャンネル
        private string CNWIDCS_SNMP_OID_DOT11INFRASIGNALLEVEL = "1.3.6.1.4.1.1602.1.3.2.100.10.8.0";	//!< 無線LAN接続情報(Infrastructure)の受信レベル
        private string CNWIDCS_SNMP_OID_DOT11APMODESSID = "1.3.6.1.4.1.1602.1.3.2.100.11.3.0";	//!< 無線LAN接続情報(AP Mode)のSSID
        private string CNWIDCS_SNMP_OID_DOT11APMODEAUTHENTICATION = "1.3.6.1.4.1.1602.1.3.2.100.11.6.0";	//!< 無線LAN接続情報(AP Mode)の認証方式
        private string CNWIDCS_SNMP_OID_DOT11APMODECHANNEL = "1.3.6.1.4.1.1602.1.3.2.100.11.5.0";	//!< 無線LAN接続情報(AP Mode)のチャンネル
        private string CNWIDCS_SNMP_OID_DOT11DIRECTSSID = "1.3.6.1.4.1.1602.1.3.2.100.13.3.0";	//!< 無線LAN接続情報(Direct)のSSID
        private string CNWIDCS_SNMP_OID_DOT11DIRECTAUTHENTICATION = "1.3.6.1.4.1.1602.1.3.2.100.13.6.0";	//!< 無線LAN接続情報(Direct)の認証方式
        /// <summary>
        /// This Direct-mode channel OID is the last of the eleven OIDs queued by
        /// GetPrinterConnectivityInfo. On the v1 path, a timeout on any earlier OID stops the loop
        /// before this one is sent.
        /// </summary>
        private string CNWIDCS_SNMP_OID_DOT11DIRECTCHANNEL = "1.3.6.1.4.1.1602.1.3.2.100.13.5.0";

        // DNS Connectivity info.
        private string CNWIDCS_SNMP_OID_DNS4STATE_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.30.1.2.1";  //!< DNSv4解決状MIB項目をチェック        
        /// <summary>
        /// GetPrinterLlmnrInfo sends the ten DNS and LLMNR OIDs unchanged, each ending in instance
        /// .1, as one v3 GET. Its result dictionary is keyed by the OID the printer returns, so
        /// callers look values up by these exact strings.
        /// </summary>
        private string CNWIDCS_SNMP_OID_DNS4HOSTNAME_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.30.1.4.1"; //!< DNSv4ホスト名解決状態MIB項目をチェック        
        private string CNWIDCS_SNMP_OID_DNS4DOMAINNAME_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.30.1.5.1";  //!< DNSv4ドメイン名解決状態MIB項目をチェック         
        private string CNWIDCS_SNMP_OID_DNS6STATE_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.40.1.2.1";  //!< DNSv6解決状態MIB項目をチェック         
        private string CNWIDCS_SNMP_OID_DNS6HOSTNAME_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.40.1.8.1"; //!< DNSv6ホスト名解決状態MIB項目をチェック         
        private string CNWIDCS_SNMP_OID_DNS6DOMAINNAME_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.40.1.9.1";   //!< DNSv6ドメイン名解決状態MIB項目をチェック         
        // LLMNR Connectivity info.
        private string CNWIDCS_SNMP_OID_LLMNR4STATE_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.2.1";   //!< LLMNRv4 使用可否状態MIB項目をチェック         
        private string CNWIDCS_SNMP_OID_LLMNR4NAME_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.3.1"; //!< LLMNRv4 名前解決状態MIB項目をチェック                  
        private string CNWIDCS_SNMP_OID_LLMNR6STATE_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.4.1"; //!< LLMNRv6 使用可否状態MIB項目をチェック         
        private string CNWIDCS_SNMP_OID_LLMNR6NAME_PRE = "1.3.6.1.4.1.1602.1.3.3.1.100.50.1.5.1";    //!< LLMNRv6  名前解決状態MIB項目をチェック         

        //using OID
        private string _sysName = "1.3.6.1.2.1.1.5.0";	//!SysNameのOID
        /// <summary>
        /// This is a table root walked with GET-NEXT, not a scalar. Reply keys are matched against
        /// it as a substring.
        /// </summary>
        private string _canMFPAlertCode = "1.3.6.1.4.1.1602.1.5.5.3.1.1.4"; //!< アラートを取得するときのOID
        /// <summary>
        /// GetSerialNumAndFirmVersion asks for these three scalars one request at a time, in this
        /// order. Each answer is stored under its reply OID, so a caller picks the firmware or
        /// serial value by the matching field text.
        /// </summary>
        private string _canPdInfoProductVersion = "1.3.6.1.4.1.1602.1.1.1.4.0";	//!< ファーム番号を取得するときのOID
        private string _canServInfoModelNumber = "1.3.6.1.4.1.1602.1.2.1.4.0";	//!< シリアル番号を取得するときのOID
        private string _prtGeneralSerialNumber = "1.3.6.1.2.1.43.5.1.1.17.1";	//!< シリアル番号を取得するときのOIDの予備

        /// <summary>
        /// "{0}" receives the dotted IPv4 address bytes.
        /// </summary>
        private string _ipAdEntIfIndex = "1.3.6.1.2.1.4.20.1.2.{0}";     //!< IPv4アドレスからinterfaceindexを取得するときのOID
        /// <summary>
        /// This is the fallback form without the length sub-identifier. GetIfIndex uses it only
        /// when the "16" form failed for a reason other than a timeout, or answered with index 0.
        /// </summary>
        private string _ipAddressIfIndex_v6 = "1.3.6.1.2.1.4.34.1.3.2.{0}";	//!< IPv6アドレスからinterfaceindexを取得するときのOID
        /// <summary>
        /// The "16" is the address-length sub-identifier placed before the sixteen address bytes.
        /// It is tried first for IPv6.
        /// </summary>
        private string _ipAddressIfIndex_v6_withAddressInfo = "1.3.6.1.2.1.4.34.1.3.2.16.{0}";	//!< IPv6アドレスからinterfaceindexを取得するときのOIDの予備
        /// <summary>
        /// "{0}" receives the interface index. The response parser matches on this text with its
        /// last three characters cut off, so "{0}" must stay at the end.
        /// </summary>
        private string _ifPhysAddress_variable_ifIndex = "1.3.6.1.2.1.2.2.1.6.{0}";	//!< MACアドレスを取得するときのOID
        /// <summary>
        /// Index 1 is always tried first, and it is the fallback whenever the printer's own index
        /// cannot be learned.
        /// </summary>
        private uint _default_ifIndex = 1;   //!< MACアドレスを取得するときに複数対応後取得できなかった場合に利用するインデックス
        /// <summary>
        /// GetPpmGeneralNaturalLanguage reads this scalar with a single GET. An OCTET STRING reply
        /// falls to the ANSI branch of SnmpV1GetResponse, because its OID matches neither the MAC
        /// prefix nor an SSID.
        /// </summary>
        private string _ppmGeneralNaturalLanguage = "1.3.6.1.4.1.2699.1.2.1.1.1.0";

        //initsetup認証対応情報のフラグ＆値の定義
        private int _initsetupAuthSupport = 0x08;
        /// <summary>
        /// SHA-1 needs no bit test of its own. GetSupportAlg starts from SHA-1 and switches only
        /// when the SHA-2 bit is set.
        /// </summary>
        private int _initsetupAuthSupportFlags_SHA1 = 0x02;
        /// <summary>
        /// Bit 0x04 of the data octet selects SHA-2.
        /// </summary>
        private int _initsetupAuthSupportFlags_SHA2 = 0x04;
        #endregion

        #region Variables

        /// <summary>
        /// This is a zero-based byte offset into the valid-flag value, so the third octet.
        /// </summary>
        private int _initsetupauthenticationSupportFlagsOctet = 2;
        /// <summary>
        /// This is a zero-based byte offset into the support data value, so the 25th octet.
        /// </summary>
        private int _initsetupauthenticationSupportValusOctet = 24;
        #endregion

        #region Methods

        /// <summary>
        /// D&Pライブラリ実行
        /// </summary>
        /// <returns></returns>
        public object CallMethod(string methodName, object param = null)
        {
            // An unknown name gives the caller null. Each known name maps to exactly one private
            // handler, which receives param unchanged.
            object result = null;
            // The switch compares names with ordinal, case-sensitive equality, so "getalertinfo"
            // falls to the default case. The handlers return different object types (dictionaries,
            // a List<int>, a string), so the caller must cast according to the name it passed.
            switch (methodName)
            {
                case "GetPrinterConnectivityInfo":
                    {
                        result = GetPrinterConnectivityInfo(param);
                        break;
                    }
                case "GetRouterConnectivityInfo":
                    {
                        result = GetRouterConnectivityInfo(param);
                        break;
                    }
                case "GetPrinterLlmnrInfo":
                    {
                        result = GetPrinterLlmnrInfo(param);
                        break;
                    }
                case "GetAlertInfo":
                    {
                        result = GetAlertInfo(param);
                        break;
                    }
                case "GetSerialNumAndFirmVersion":
                    {
                        result = GetSerialNumAndFirmVersion(param);
                        break;
                    }
                case "GetMacAddress":
                    {
                        result = GetMacAddress(param);
                        break;
                    }
                case "GetPpmGeneralNaturalLanguage":
                    {
                        result = GetPpmGeneralNaturalLanguage(param);
                        break;
                    }
                // An unknown method name returns null, not an empty collection.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 指定のプリンターの地域を取得する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private object GetPpmGeneralNaturalLanguage(object param)
        {
            // The End trace sits in finally, so Start and End bracket every exit, including the
            // early returns inside try.
            FullTrustTrace.TraceInfo("Start");
            // The empty string is the result for a null param, a missing key, a failed or empty
            // SNMP read, and any exception.
            string result = string.Empty;
            try
            {
                // Only a null param is traced as an error here. A param of another type fails
                // later inside try and is traced by the catch with the exception text.
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                // A parameter that is not this dictionary type becomes null here. The TryGetValue
                // call then throws and the catch returns the empty result.
                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                // Every key must be present: a missing key returns an empty result with no trace
                // line.
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                // A key that is present but holds null makes value.ToString() throw, and the catch
                // turns that into the empty result too.
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                // hostNicIndex must be a string holding an unsigned decimal. Another boxed type or
                // a non-numeric text throws, which the catch turns into the empty result.
                uint _hostNicIndex = uint.Parse((string)value);

                // The struct goes to SnmpV1GetResponse, which passes it by ref to
                // CNWIDCS_CreateCommInstance. The send address, host address and NIC index travel
                // together in it.
                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };

                // SNMPを利用してプリンターから取得
                CNWIDCS_ERROR_CODE ret = SnmpV1GetResponse(
                    ipInfo,
                    _ppmGeneralNaturalLanguage,
                    CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                    out Dictionary<string, object> dic);
                // An empty string means the language could not be read, from a failure, a timeout
                // or a missing object.
                if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
                {
                    // SnmpV1GetResponse reads only the first varbind, so dic holds at most one
                    // entry. Convert.ToString returns OCTET STRING text as-is and numeric replies
                    // as decimal text; for example, a boxed byte 3 becomes "3".
                    result = Convert.ToString(dic.First().Value);
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }
            finally
            {
                FullTrustTrace.TraceInfo("End");
            }
            
            return result;
        }
        /// <summary>
        /// This overload is the CallMethod entry point. It checks the same three keys as the other
        /// handlers, tries ifIndex 1, and when that yields nothing tries a second index learned
        /// through GetIfIndex.
        /// </summary>
        private object GetMacAddress(object param)
        {
            FullTrustTrace.TraceInfo("Start");
            // Only the null-param and missing-key exits return this empty dictionary. The normal
            // and exception paths fall through to the final return of macAddress, which is a
            // string.
            Dictionary<string, string> result = new Dictionary<string, string>();
            // This starts empty, so an exception in either lookup still makes the final return
            // give "".
            string macAddress = string.Empty;

            try
            {
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                // The unpacking is the same as in the other handlers. An exception raised here
                // lands in the catch, and macAddress is returned still empty.
                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                uint _hostNicIndex = uint.Parse((string)value);

                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };

                // デフォルトのインデックスから取得してみる
                var ret = GetMacAddress(ipInfo, _default_ifIndex, out macAddress);
                // The second lookup runs only when the index-1 query gave no MAC and did not time
                // out. A timed-out printer is not asked again through GetIfIndex.
                if (string.IsNullOrEmpty(macAddress) && ret != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_RECV_TIMEOUT)
                {
                    // 再取得する。
                    var recvIndex = GetIfIndex(ipInfo);

                    // If the learned index is also 1, the same OID would be sent again, so the
                    // retry is skipped.
                    if (recvIndex != _default_ifIndex)
                    {
                        ret = GetMacAddress(ipInfo, recvIndex, out string recvMVvacAddress);
                        // The fallback MAC replaces the empty one only on success with a non-empty
                        // string. Otherwise the method returns an empty string.
                        if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && !string.IsNullOrEmpty(recvMVvacAddress))
                        {
                            macAddress = recvMVvacAddress;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }
            finally
            {
                FullTrustTrace.TraceInfo("End");
            }

            // On the normal path the MAC string is returned, in "AA:BB:CC:DD:EE:FF" form or empty.
            return macAddress;
        }

        /// <summary>
        /// 指定のプリンターのMACアドレスを取得する
        /// </summary>
        /// <param name="ipInfo"></param>
        /// <param name="ifIndex"></param>
        /// <param name="macAddress"></param>
        /// <returns></returns>
        private CNWIDCS_ERROR_CODE GetMacAddress(TagIpAddressInfo ipInfo, uint ifIndex, out string macAddress)
        {
            // macAddress is cleared before the query, so every non-success return, and a success
            // that added no entry, leaves it empty.
            FullTrustTrace.TraceInfo("Start");
            macAddress = string.Empty;
            
            // With ifIndex 1 the format gives 1.3.6.1.2.1.2.2.1.6.1, because the suffix is the
            // plain decimal index.
            string oidStr = string.Format(_ifPhysAddress_variable_ifIndex, ifIndex);
            CNWIDCS_ERROR_CODE ret = SnmpV1GetResponse(
                ipInfo,
                oidStr,
                CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                out Dictionary<string, object> dic);
            // A NoSuchInstance reply, or a physical address shorter than six octets, still comes
            // back as SUCCESS with an empty dic. Both checks are therefore needed before the first
            // entry is read.
            if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
            {
                var item = dic.First();
                macAddress = Convert.ToString(item.Value);
            }

            // The raw code is returned so the caller can tell RECV_TIMEOUT apart from other
            // failures and skip the index lookup on a silent printer.
            return ret;
        }

        /// <summary>
        /// 送信先アドレスを元にプリンターのインターフェースインデックスを取得する。
        /// </summary>
        /// <param name="ipInfo"></param>
        /// <returns></returns>
        private uint GetIfIndex(TagIpAddressInfo ipInfo)
        {
            // Zero marks an index not yet learned. MIB-II interface indexes start at 1, so a zero
            // reply is treated the same as no reply.
            uint ifIndex = 0;
            // If the send address is empty, or IPAddress.TryParse rejects it, no query is sent at
            // all and the method returns 1.
            if(!string.IsNullOrEmpty(ipInfo._sendAddrSrt))
            {
                if(IPAddress.TryParse(ipInfo._sendAddrSrt, out IPAddress ipaddress))
                {
                    var ipStr = string.Join(".", ipaddress.GetAddressBytes());
                    if (ipaddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        // IPv4の場合
                        string oidStr = string.Format(_ipAdEntIfIndex, ipStr);
                        var ret = SnmpV1GetResponse(
                            ipInfo, oidStr,
                            CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                            out Dictionary<string, object> dic);
                        if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
                        {
                            var item = dic.First();
                            // SnmpV1GetResponse boxes an INTEGER reply as a byte holding only the
                            // first value octet, and a UINTEGER reply as an int. Convert.ToUInt32
                            // accepts either form.
                            ifIndex = Convert.ToUInt32(item.Value);
                        }
                    }
                    else if (ipaddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        // 16を付与した丸め方では取ってこれないプリンターが存在したのでまずは標準の形で変換する
                        string oidStr = string.Format(_ipAddressIfIndex_v6_withAddressInfo, ipStr);
                        // In this first form "16" comes before the address bytes, so fe80::1 is
                        // asked as 1.3.6.1.2.1.4.34.1.3.2.16.254.128 followed by thirteen zeros
                        // and a final 1.
                        var ret = SnmpV1GetResponse(
                            ipInfo,
                            oidStr,
                            CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                            out Dictionary<string, object> dic);
                        // On RECV_TIMEOUT this form gives no index and the fallback below is
                        // skipped. A silent printer then costs one two-attempt round here instead
                        // of two, and the method returns 1.
                        if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
                        {
                            var item = dic.First();
                            ifIndex = Convert.ToUInt32(item.Value);
                        }

                        // 標準の形で取れなかった場合、またはデータが取れたがインデックスが０だった場合は丸めた形で再度取得
                        if ((ret != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS
                            && ret != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_RECV_TIMEOUT)
                            || (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && ifIndex == 0))
                        {
                            // IPv6の場合
                            // UTF版の１６を付与して変換したら”No Such Instance”になるのに、区切り文字ありの場合は取得できるプリンターが存在したためこのような実装になった。
                            oidStr = string.Format(_ipAddressIfIndex_v6, ipStr);
                            ret = SnmpV1GetResponse(
                                ipInfo,
                                oidStr,
                                CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                                out dic);
                            // If the fallback also fails or reports 0, ifIndex stays 0 and the
                            // default index is returned below.
                            if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
                            {
                                var item = dic.First();
                                ifIndex = Convert.ToUInt32(item.Value);
                            }
                        }
                    }
                }
            }


            // Zero means no index was learned, on any branch or for an unparsable address. The
            // caller then gets _default_ifIndex (1), which it compares against to avoid asking for
            // the same index twice.
            return ifIndex > 0 ? ifIndex : _default_ifIndex;
        }

        /// <summary>
        /// 指定のプリンターのシリアル番号とファームバージョンを取得する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private object GetSerialNumAndFirmVersion(object param)
        {
            FullTrustTrace.TraceInfo("Start");
            // Keys are reply OIDs and values are their text. An empty dictionary means no OID
            // answered, the parameters were incomplete, or an exception occurred.
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                uint _hostNicIndex = uint.Parse((string)value);

                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };

                // The order matters. The product version is asked first, then the model-number
                // OID, then the printer-MIB serial. Because results are keyed by reply OID, all
                // three can appear in the dictionary.
                List<string> oidStrs = new List<string>()
                {
                    _canPdInfoProductVersion,
                    _canServInfoModelNumber,
                    _prtGeneralSerialNumber,
                };

                // Each OID is a separate request through SnmpV1GetResponse, with its own native
                // packets and comm instance.
                foreach (var oidStr in oidStrs)
                {
                    var ret = SnmpV1GetResponse(
                        ipInfo, 
                        oidStr,
                        CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                        out Dictionary<string, object> dic);
                    // A timeout means two 2000 ms attempts failed, so the printer is treated as
                    // unreachable. The remaining OIDs are not tried, which caps the wait at about
                    // 4 s instead of 12 s.
                    if(ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_RECV_TIMEOUT)
                    {
                        // 無通信 2000ミリ秒を2回の場合
                        break;
                    }
                    // A failure other than a timeout, or an empty reply, skips only this OID. The
                    // serial can still be read when the firmware OID is missing.
                    if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
                    {
                        var first = dic.First();
                        // When two OIDs reply under the same key, the first one in list order is
                        // kept.
                        if (!result.ContainsKey(first.Key))
                        {
                            // Convert.ToString turns the stored value into text: an OCTET STRING
                            // stays as the ANSI branch decoded it, and a byte or int becomes
                            // decimal digits.
                            result.Add(dic.First().Key, Convert.ToString(first.Value));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }
            finally
            {
                FullTrustTrace.TraceInfo("End");
            }

            return result;
        }

        /// <summary>
        /// 指定のプリンターのアラートを取得する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private object GetAlertInfo(object param)
        {
            FullTrustTrace.TraceInfo("Start");
            List<int> result = new List<int>();
            // oidStr is the walk's cursor. It starts at the table root and is replaced by each
            // returned OID.
            string oidStr = _canMFPAlertCode;
            try
            {
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                uint _hostNicIndex = uint.Parse((string)value);

                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };

                // This walks the alert table with GET-NEXT, one row per request. Each reply's OID
                // becomes the next request's starting point.
                while (true)
                {
                    // Each GET-NEXT goes through SnmpV1GetResponse, so every row costs a fresh set
                    // of native handles and up to two attempts.
                    var ret = SnmpV1GetResponse(
                        ipInfo, oidStr,
                        CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_NEXT_REQUEST,
                        out Dictionary<string, object> dic);

                    // Any failure, including a timeout after two 2000 ms attempts, ends the walk.
                    // Alerts already collected are kept and returned.
                    if (ret != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS || dic.Count == 0)
                    {
                        // データが取れなかった場合、または通信できなかった場合
                        break;
                    }

                    // アラートがなくなったらここに入る、取れたデータのキーに指定OIDが含まれていない場合
                    var item = dic.First();
                    // GET-NEXT steps past the table's last row into whatever OID follows. A reply
                    // key outside the alert prefix therefore marks the end of the list.
                    if(item.Key.IndexOf(_canMFPAlertCode) == -1)
                    {
                        // The loop has no row limit. It ends only on a failure, an empty reply, or
                        // a key outside the prefix. For an empty table, the first GET-NEXT from
                        // the root already returns an outside OID, so the list comes back empty.
                        break;
                    }
                    // 取得したアラートを追加
                    result.Add((int)item.Value);
                    // The walk must advance to the returned OID. Reusing the table root would
                    // return the first row forever.
                    oidStr = item.Key;
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }
            finally
            {
                FullTrustTrace.TraceInfo("End");
            }

            return result;
        }

        /// <summary>
        /// 指定のプリンターからデータを取得する
        /// </summary>
        /// <param name="ipInfo"></param>
        /// <param name="oid"></param>
        /// <param name="command"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private CNWIDCS_ERROR_CODE SnmpV1GetResponse(TagIpAddressInfo ipInfo, string oid, CNWIDCS_SNMP_COMMAND command, out Dictionary<string, object> result)
        {
            // result is created before try, so the out dictionary is non-null on every return,
            // including the catch. Callers depend on this when they test dic.Count without a null
            // check.
            FullTrustTrace.TraceInfo("Start");
            result = new Dictionary<string, object>();
            // The three handles start at Zero so the finally block can pass all three to the
            // destroy calls, whichever step failed.
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;
            try
            {
                // The literal 1 is the version argument that the router and algorithm-probe
                // queries also use. The v3 queries pass CNWIDCS_SNMP_VERSION_3 instead.
                sendPacketInstance = NativeMethods.CNWIDCS_CreatePacket(1);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("sendPacketInstance could not be initialize");

                    // Allocation failures are reported as PARAM, not as a timeout. Callers that
                    // stop only on RECV_TIMEOUT therefore go on to their next OID.
                    return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_PARAM;
                }

                recvPacketInstance = NativeMethods.CNWIDCS_CreatePacket(1);
                if (recvPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("recvPacketInstance could not be initialize");

                    return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_PARAM;
                }

                // The command enum is narrowed to a byte. The caller chooses GET_REQUEST, or
                // GET_NEXT_REQUEST, which only the alert walk uses.
                CNWIDCS_ERROR_CODE retCode = NativeMethods.CNWIDCS_SetCommand(sendPacketInstance, (byte)command);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommand:{retCode}");

                    return retCode;
                }

                // The request varbind carries the OID with NULL syntax and no value, the form a
                // GET or GET-NEXT request uses.
                TagSnmpOidValue newOid = new TagSnmpOidValue
                {
                    _oidStr = oid,
                    _syntax = (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NULL,
                    _value = null
                };

                retCode = NativeMethods.CNWIDCS_AddOid(sendPacketInstance, newOid);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"AddOid:{retCode}");

                    return retCode;
                }

                // The comm instance is created only after the packet is complete, so a
                // packet-building failure never creates one.
                commInstance = NativeMethods.CNWIDCS_CreateCommInstance(ref ipInfo);
                if (commInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("CommInstance could not be create");

                    return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_PARAM;
                }

                // The 2000 ms timeout applies per attempt, so the two-attempt loop below waits at
                // most about 4 s.
                retCode = NativeMethods.CNWIDCS_SetCommTimeOut(commInstance, 2000);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommTimeOut:{retCode}");

                    return retCode;
                }

                // The multicast TTL of 2 is set on every comm instance, so a multicast destination
                // reaches at most one router hop.
                retCode = NativeMethods.CNWIDCS_SetMulticastTtl(commInstance, 2);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetMulticastTtl:{retCode}");
                    return retCode;
                }

                //リトライは２回まで
                for (int i = 0; i < 2; i++)
                {
                    // Each attempt reuses the same packets and comm instance, and the loop stops
                    // at the first SUCCESS.
                    retCode = NativeMethods.CNWIDCS_Comm(commInstance, sendPacketInstance, recvPacketInstance);

                    if (retCode == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                // After two failures retCode holds the second attempt's code. A timeout on the
                // last try is therefore what the caller sees as RECV_TIMEOUT.
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"Comm:{retCode}");
                    return retCode;
                }

                var i_oidCount = NativeMethods.CNWIDCS_GetOidCount(recvPacketInstance);
                // A successful exchange with no varbinds is reported as OTHER, so callers treat it
                // like a failed read.
                if (i_oidCount == 0)
                {
                    FullTrustTrace.TraceError($"GetOidCount:{retCode}");

                    return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_OTHER;
                }

                var olen = Marshal.SizeOf(typeof(TagSnmpOidValue));
                // Only varbind 0 is read, matching the single OID added above, so the result holds
                // at most one entry.
                retCode = NativeMethods.CNWIDCS_GetOid(recvPacketInstance, 0, out IntPtr outOid);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"GetOid:{retCode}");
                    return retCode;
                }

                // The value pointer in the copied structure still points into native memory owned
                // by the receive packet. Every branch below copies those bytes into a managed
                // value before the finally destroys that packet.
                var curOid = Marshal.PtrToStructure<TagSnmpOidValue>(outOid);
                // NoSuchInstance and NoSuchObject replies add nothing but still return SUCCESS.
                // Callers must check dic.Count, not only the code.
                if (curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHINSTANCE)
                    && curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHOBJECT))
                {
                    // The syntax decides the managed type stored: a byte or int for INTEGER, a
                    // string for OCTET STRING, an int for UINTEGER. Any other syntax adds nothing
                    // but still returns SUCCESS.
                    if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_INTEGER)
                    {
                        if (curOid._oidStr.IndexOf(_canMFPAlertCode) != -1)
                        {
                            // The alert table is the only INTEGER read as four bytes.
                            // HostToNetworkOrder reverses them on a little-endian host, so the
                            // native buffer is taken as big-endian. For example, bytes 00 00 01 2C
                            // become 300.
                            var intValue = Marshal.ReadInt32(curOid._value._ptr);
                            // The boxed value is an int. GetAlertInfo unboxes it with (int), so
                            // changing this type would make that cast throw.
                            result.Add(curOid._oidStr, IPAddress.HostToNetworkOrder(intValue));
                        }
                        else
                        {
                            // Every other INTEGER is reduced to the single byte at the start of
                            // the buffer, boxed as byte. Callers of the connectivity and MAC paths
                            // receive a byte, not an int.
                            var byteValue = Marshal.ReadByte(curOid._value._ptr);
                            result.Add(curOid._oidStr, byteValue);
                        }
                    }
                    else if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_OCTETSTRING)
                    {
                        // The format string ends in "{0}", so cutting its last three characters
                        // leaves "1.3.6.1.2.1.2.2.1.6." with the trailing dot. Any ifPhysAddress
                        // reply matches, whatever ifIndex was asked for, while a sibling such as
                        // "...2.1.60" does not.
                        if (curOid._oidStr.IndexOf(_ifPhysAddress_variable_ifIndex.Substring(0, _ifPhysAddress_variable_ifIndex.Length - 3)) != -1)
                        {
                            // Only replies of at least six octets produce a MAC. A shorter value
                            // adds nothing, so the caller sees an empty dictionary and treats the
                            // MAC as not found.
                            if (curOid._value._len >= 6)
                            {
                                // Only the first six octets are kept. BitConverter gives
                                // "00-1A-2B-3C-4D-5E", and the replace turns it into upper-case
                                // hex with colons: "00:1A:2B:3C:4D:5E".
                                byte[] buffer = new byte[6];
                                Marshal.Copy(curOid._value._ptr, buffer, 0, buffer.Length);
                                result.Add(curOid._oidStr, BitConverter.ToString(buffer).Replace("-", ":"));
                            }
                        }
                        else if( curOid._oidStr == CNWIDCS_SNMP_OID_DOT11INFRASSID
                            || curOid._oidStr == CNWIDCS_SNMP_OID_DOT11APMODESSID
                            || curOid._oidStr == CNWIDCS_SNMP_OID_DOT11DIRECTSSID )
                        {
                            //SJISだとエラーが出るプリンターが存在したためUTFで実装している
                            byte[] data = new byte[curOid._value._len];
                            // The SSID bytes are decoded as UTF-8 and cut at the first NUL, unlike
                            // the ANSI decoding used for other octet strings.
                            Marshal.Copy(curOid._value._ptr, data, 0, (int)curOid._value._len);

                            // GetByteArrayToString returns "" for an empty value, so an unset SSID
                            // is stored as an empty string and its key is still present.
                            result.Add(curOid._oidStr, GetByteArrayToString(data));
                        }
                        else
                        {
                            // Other octet strings are decoded with the system ANSI code page,
                            // using the exact reply length.
                            var stringValue = Marshal.PtrToStringAnsi(curOid._value._ptr, (int)curOid._value._len);
                            // Embedded NULs are kept, unlike in the SSID branch. Product version,
                            // serial and language replies sent as OCTET STRING take this path.
                            result.Add(curOid._oidStr, stringValue);
                        }
                    }
                    else if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_UINTEGER)
                    {
                        // UINTEGER values go through the native converter, and the resulting
                        // pointer-sized value is truncated to Int32.
                        IntPtr outInt = IntPtr.Zero;
                        retCode = NativeMethods.CNWIDCS_OctetsToInt(recvPacketInstance, curOid._value, out outInt);
                        result.Add(curOid._oidStr, outInt.ToInt32());
                    }
                }
                // SUCCESS here means only that a reply was parsed. An unhandled syntax or a short
                // MAC still leaves result empty.
                return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
                // Any managed exception, including a marshaling error, becomes OTHER, which
                // callers treat like any other non-timeout failure.
                return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_OTHER;
            }
            finally
            {
                // Each handle starts as IntPtr.Zero, so these three calls run on every path. On
                // early returns some of them receive Zero.
                NativeMethods.CNWIDCS_DestroyPacket(sendPacketInstance);
                NativeMethods.CNWIDCS_DestroyPacket(recvPacketInstance);
                NativeMethods.CNWIDCS_DestroyCommInstance(commInstance);
                FullTrustTrace.TraceInfo("End");
            }
        }

        /// <summary>
        /// 指定のプリンターに接続するために必要な情報を取得する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private object GetPrinterConnectivityInfo(object param)
        {
            // The result is a Dictionary<string, object> keyed by reply OID. Values are bytes,
            // ints or strings, depending on the syntax and the path taken.
            FullTrustTrace.TraceInfo("Start");
            Dictionary<string, object> result = new Dictionary<string, object>();
            // The handles are declared at method scope so the finally block can release them. The
            // v1 path never sets them, so they reach the destroy calls as Zero.
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;
            try
            {
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                uint _hostNicIndex = uint.Parse((string)value);

                // useSnmpV3 is required as well. A dictionary without it returns empty, even
                // though the v1 path needs only the first three keys.
                if (!input_param.TryGetValue("useSnmpV3", out value)) return result;
                // Convert.ToBoolean accepts a bool or the text "True"/"False". Other text throws
                // and yields an empty result.
                bool useSnmpV3 = Convert.ToBoolean(value);

                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };

                //プリンタへ送信するOID
                List<string> oidStrs = new List<string>();
                // Eleven OIDs are queued in all: the connect mode, four Infrastructure values,
                // three AP Mode values and three Direct values.
                oidStrs.Add(CNWIDCS_SNMP_OID_CURRENTCONNECTMODE);

                //OID_DOT11INFRASSID,OID_DOT11INFRACHANNEL,OID_DOT11INFRASIGNALLEVEL,OID_DOT11INFRAAUTHENTICATION
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11INFRASSID);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11INFRAAUTHENTICATION);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11INFRACHANNEL);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11INFRASIGNALLEVEL);

                //OID_DOT11APMODESSID,OID_DOT11APMODECHANNEL
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11APMODESSID);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11APMODEAUTHENTICATION);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11APMODECHANNEL);

                //OID_DOT11DIRECTSSID,OID_DOT11DIRECTCHANNEL
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11DIRECTSSID);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11DIRECTAUTHENTICATION);
                oidStrs.Add(CNWIDCS_SNMP_OID_DOT11DIRECTCHANNEL);

                // With v3, all OIDs go into one authenticated request. Without it, each OID is
                // sent as its own v1 request through SnmpV1GetResponse.
                if (useSnmpV3)
                {
                    // The algorithm probe runs before any v3 handle is created. Its own handles
                    // are already destroyed when this method allocates its own.
                    CNWIDCS_AUTH_ALG auth_alg = GetSupportAlg(_sendAddrSrt, _hostAddrSrt, _hostNicIndex);

                    // These v3 packets are separate from the probe's v1 packets, which
                    // GetSupportAlg has already released.
                    sendPacketInstance = NativeMethods.CNWIDCS_CreatePacket(
                        (int)CNWIDCS_SNMP_VERSION.CNWIDCS_SNMP_VERSION_3);
                    if (sendPacketInstance == IntPtr.Zero)
                    {
                        FullTrustTrace.TraceError("sendPacketInstance could not be initialize");

                        return result;
                    }

                    recvPacketInstance = NativeMethods.CNWIDCS_CreatePacket(
                        (int)CNWIDCS_SNMP_VERSION.CNWIDCS_SNMP_VERSION_3);
                    if (recvPacketInstance == IntPtr.Zero)
                    {
                        FullTrustTrace.TraceError("recvPacketInstance could not be initialize");

                        return result;
                    }

                    // retCode starts as OTHER, but each step below overwrites it before it is
                    // checked.
                    CNWIDCS_ERROR_CODE retCode = CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_OTHER;

                    // The reportable flag is set on the request packet before the command and OIDs
                    // are added.
                    retCode = NativeMethods.CNWIDCS_EnableReportableFlag(sendPacketInstance, true);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"EnableReportableFlag:{retCode}");

                        return result;
                    }

                    // The v3 path uses its own command enum, CNWIDCS_SNMP_V3_COMMAND, rather than
                    // the v1 CNWIDCS_SNMP_COMMAND values.
                    byte comand = (byte)CNWIDCS_SNMP_V3_COMMAND.CNWIDCS_SNMP_V3_COMMAND_GET_REQUEST;
                    retCode = NativeMethods.CNWIDCS_SetCommand(sendPacketInstance, comand);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"SetCommand:{retCode}");
                        return result;
                    }


                    IntPtr outCommnd = IntPtr.Zero;
                    // The command is read back from the packet after being set. A failure code
                    // here also ends the method with an empty result, and its trace label reads
                    // SetCommand.
                    retCode = NativeMethods.CNWIDCS_GetCommand(sendPacketInstance, out outCommnd);
                    string strCommand = Marshal.PtrToStringAnsi(outCommnd);

                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"SetCommand:{retCode}");

                        return result;
                    }

                    var targetOids = new TagSnmpOidValue[oidStrs.Count];
                    // All eleven OIDs go into one request packet, in list order.
                    for (int i = 0; i < oidStrs.Count; i++)
                    {
                        targetOids[i] = new TagSnmpOidValue();
                        targetOids[i]._oidStr = oidStrs[i];
                        targetOids[i]._syntax = (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NULL;
                        targetOids[i]._value = null;

                        retCode = NativeMethods.CNWIDCS_AddOid(sendPacketInstance, targetOids[i]);
                        if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                        {
                            FullTrustTrace.TraceError($"AddOid:{retCode}");

                            return 0;
                        }
                    }

                    // The comm instance takes the same TagIpAddressInfo that the v1 reads use, so
                    // both paths address the same printer.
                    commInstance = NativeMethods.CNWIDCS_CreateCommInstance(ref ipInfo);

                    bool retryFlg = false;

                    retCode = NativeMethods.CNWIDCS_SetCommTimeOut(commInstance, 2000);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"SetCommTimeOut:{retCode}");
                        return result;
                    }

                    retCode = NativeMethods.CNWIDCS_SetMulticastTtl(commInstance, 2);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"SetMulticastTtl:{retCode}");
                        return result;
                    }

                    // Both octet structures are default-constructed. No passphrase bytes are set
                    // on them before SetUsm.
                    TagSmnpOctets authPass = new TagSmnpOctets();
                    TagSmnpOctets privPass = new TagSmnpOctets();

                    // The v3 request uses user "initsetup" with empty auth and privacy octet
                    // structures and no privacy algorithm. Only the authentication algorithm
                    // varies by printer.
                    retCode = NativeMethods.CNWIDCS_SetUsm(commInstance, "initsetup", (int)auth_alg,
                        authPass, (int)CNWIDCS_PRIV_ALG.CNWIDCS_PRIV_ALG_NONE, privPass);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"SetUsm:{retCode}");
                        return result;
                    }

                    // Discovery runs after the USM user is set and before the first request. A
                    // failure here ends the method with an empty result.
                    retCode = NativeMethods.CNWIDCS_DiscoveryV3(commInstance);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"DiscoveryV3:{retCode}");
                        return result;
                    }

                    //リトライは２回まで
                    for (int i = 0; i < 2; i++)
                    {
                        // Both attempts reuse the discovered comm instance and the same request
                        // packet.
                        retCode = NativeMethods.CNWIDCS_Comm(
                            commInstance,
                            sendPacketInstance,
                            recvPacketInstance);

                        if (retCode == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                        {
                            break;
                        }
                    }

                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"Comm:{retCode}");
                        return result;
                    }

                    // The message ID, error status and error index reads must each return SUCCESS,
                    // or the method returns before any varbind is read.
                    var msgIdLen = 0;
                    IntPtr msgId = Marshal.AllocHGlobal(msgIdLen);
                    retCode = NativeMethods.CNWIDCS_GetMsgId(sendPacketInstance, out msgId);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"GetMsgId:{retCode}");

                        return result;
                    }

                    var errorStatusLen = 0;
                    IntPtr errorStatus = Marshal.AllocHGlobal(errorStatusLen);
                    retCode = NativeMethods.CNWIDCS_GetErrorStatus(recvPacketInstance, out errorStatus);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"GetErrorStatus:{retCode}");

                        return result;
                    }

                    var errorIndexLen = 0;
                    IntPtr errIndex = Marshal.AllocHGlobal(errorIndexLen);
                    retCode = NativeMethods.CNWIDCS_GetErrorIndex(recvPacketInstance, out errIndex);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"GetErrorIndex:{retCode}");

                        return result;
                    }

                    // Zero varbinds return the empty dictionary. There is no fallback from here to
                    // the v1 path.
                    var i_oidCount = NativeMethods.CNWIDCS_GetOidCount(recvPacketInstance);
                    if (i_oidCount == 0)
                    {
                        FullTrustTrace.TraceError($"GetOidCount:{retCode}");

                        return result;
                    }

                    // Varbinds are read in reply order. A GetOid failure partway returns the
                    // values gathered so far.
                    for (int i = 0; i < i_oidCount; i++)
                    {
                        var olen = Marshal.SizeOf(typeof(TagSnmpOidValue));
                        retCode = NativeMethods.CNWIDCS_GetOid(recvPacketInstance, (uint)i, out IntPtr outOid);
                        if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                        {
                            FullTrustTrace.TraceError($"GetOid:{retCode}");

                            return result;

                        }

                        var curOid = Marshal.PtrToStructure<TagSnmpOidValue>(outOid);
                        if (curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHINSTANCE)
                            && curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHOBJECT))
                        {
                            // 既に同じキーが存在したら処理を飛ばす
                            if (result.ContainsKey(curOid._oidStr))
                                continue;

                            // INTEGER values here keep only their first byte. Other syntaxes,
                            // apart from UINTEGER, go through UTF-8 with NUL truncation.
                            if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_INTEGER)
                            {
                                // Only one byte is kept. For example, a connect-mode reply whose
                                // buffer starts with 2 is stored as (byte)2, not as an int.
                                var byteValue = Marshal.ReadByte(curOid._value._ptr);
                                result.Add(curOid._oidStr, byteValue);
                            }
                            else if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_UINTEGER)
                            {
                                IntPtr outInt = IntPtr.Zero;
                                // The UINTEGER conversion result is truncated to Int32. The native
                                // return code is not checked before the value is used.
                                retCode = NativeMethods.CNWIDCS_OctetsToInt(recvPacketInstance, curOid._value, out outInt);
                                result.Add(curOid._oidStr, outInt.ToInt32());
                            }
                            else
                            {
                                //SJISだとエラーが出るプリンターが存在したためUTFで実装している
                                byte[] data = new byte[curOid._value._len];
                                Marshal.Copy(curOid._value._ptr, data, 0, (int)curOid._value._len);

                                // Unlike the v1 path, every other syntax here, not only the SSIDs,
                                // goes through UTF-8 with NUL truncation. The same OID can
                                // therefore give different text depending on useSnmpV3.
                                result.Add(curOid._oidStr, GetByteArrayToString(data));
                            }
                        }
                    }
                }
                else
                {
                    // On the v1 path each of the eleven OIDs is a separate request, so a printer
                    // that answers them all costs eleven round trips.
                    foreach (var oidStr in oidStrs)
                    {
                        var ret = SnmpV1GetResponse(
                            ipInfo,
                            oidStr,
                            CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST,
                            out Dictionary<string, object> dic);
                        // A timeout means two 2000 ms attempts failed, so the loop stops instead
                        // of waiting on each of the remaining OIDs in turn.
                        if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_RECV_TIMEOUT)
                        {
                            // 無通信 2000ミリ秒を2回の場合
                            break;
                        }
                        if (ret == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS && dic.Count != 0)
                        {
                            var first = dic.First();
                            // Only the first value for a given OID key is kept.
                            if (!result.ContainsKey(first.Key))
                            {
                                // Values keep the types SnmpV1GetResponse produced: SSIDs as UTF-8
                                // text, other octet strings as ANSI text, INTEGER as a byte, and
                                // UINTEGER as an int.
                                result.Add(dic.First().Key, first.Value);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception on either path leaves whatever was already added in result, and
                // that partial dictionary is still returned after finally.
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                // On the v3 path these calls release the handles created above. On the v1 path
                // they receive Zero, because SnmpV1GetResponse used and destroyed its own handles.
                NativeMethods.CNWIDCS_DestroyPacket(sendPacketInstance);
                NativeMethods.CNWIDCS_DestroyPacket(recvPacketInstance);
                NativeMethods.CNWIDCS_DestroyCommInstance(commInstance);
                FullTrustTrace.TraceInfo("End");
            }
            return result;
        }

        /// <summary>
        /// This decodes bytes as UTF-8 and keeps the text before the first NUL. Null or empty
        /// input, or any exception, yields "".
        /// </summary>
        public string GetByteArrayToString(byte[] byteArray)
        {
            try
            {
                string str = "";
                if (byteArray == null) return str;
                if (byteArray.Length == 0) return str;

                // The encoding from GetEncoding("UTF-8") replaces invalid byte sequences with
                // U+FFFD instead of throwing. Bytes in another encoding therefore yield
                // replacement characters, not an exception.
                string strSJIS = System.Text.Encoding.GetEncoding("UTF-8")
                    .GetString(byteArray);
                // Example: bytes 41 42 00 43 decode to "AB\0C", and the split keeps "AB". A value
                // that starts with 00 gives "".
                if (string.IsNullOrEmpty(strSJIS)) return str;

                //区切り文字を除去して返却する
                str = strSJIS.Split('\0')[0];
                return str;
            }
            catch(Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
                return "";
            }
        }
        /// <summary>
        /// 指定のルーターに接続するために必要な情報を取得する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private object GetRouterConnectivityInfo(object param)
        {
            // The result is a Dictionary<string, object>. It normally holds one entry, keyed by
            // the sysName OID, when the router answers.
            FullTrustTrace.TraceInfo("Start");
            Dictionary<string, object> result = new Dictionary<string, object>();
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;
            try
            {
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                uint _hostNicIndex = uint.Parse((string)value);
               
                // Unlike SnmpV1GetResponse, this query sets a community name on the packet before
                // the command, so it builds its own packets.
                sendPacketInstance = NativeMethods.CNWIDCS_CreatePacket(1);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("sendPacketInstance could not be initialize");

                    return result;
                }

                // The receive packet is created with the same version as the send packet. If it
                // fails, the finally still destroys the send packet already created.
                recvPacketInstance = NativeMethods.CNWIDCS_CreatePacket(1);
                if (recvPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("recvPacketInstance could not be initialize");

                    return result;
                }
                // The router query is plain v1-style with the community "public". It asks only for
                // sysName.
                CNWIDCS_ERROR_CODE retCode = NativeMethods.CNWIDCS_SetCommunityName(sendPacketInstance, "public");
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommunityName:{retCode}");
                    return result;
                }

                byte comand = (byte)CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST;
                retCode = NativeMethods.CNWIDCS_SetCommand(sendPacketInstance, comand);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommand:{retCode}");

                    return result;
                }

                // The list holds only sysName, so the loop below adds a single varbind to the
                // request.
                List<string> oidStrs = new List<string>();
                oidStrs.Add(_sysName);

                var targetOids = new TagSnmpOidValue[oidStrs.Count];
                for (int i = 0; i < oidStrs.Count; i++)
                {
                    targetOids[i] = new TagSnmpOidValue();
                    targetOids[i]._oidStr = oidStrs[i];
                    targetOids[i]._syntax = (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NULL;
                    targetOids[i]._value = null;

                    retCode = NativeMethods.CNWIDCS_AddOid(sendPacketInstance, targetOids[i]);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"AddOid:{retCode}");

                        return result;
                    }
                }

                // The address info is built after the packet is complete and then passed by ref to
                // create the comm instance.
                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };
                commInstance = NativeMethods.CNWIDCS_CreateCommInstance(ref ipInfo);

                bool retryFlg = false;

                retCode = NativeMethods.CNWIDCS_SetCommTimeOut(commInstance, 2000);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommTimeOut:{retCode}");
                    return result;
                }

                // A TTL of 2 is set here as on the printer paths, so a router reached over
                // multicast gets the same one-hop limit.
                retCode = NativeMethods.CNWIDCS_SetMulticastTtl(commInstance, 2);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetMulticastTtl:{retCode}");
                    return result;
                }

                //リトライは２回まで
                for (int i = 0; i < 2; i++)
                {
                    retCode = NativeMethods.CNWIDCS_Comm(commInstance, sendPacketInstance, recvPacketInstance);

                    if (retCode == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"Comm:{retCode}");
                    return result;
                }

                // An empty reply returns the empty dictionary, so the caller cannot tell it apart
                // from a send failure.
                var i_OidCount = NativeMethods.CNWIDCS_GetOidCount(recvPacketInstance);
                if (i_OidCount == 0)
                {
                    FullTrustTrace.TraceError($"GetOidCount:{retCode}");

                    return result;
                }

                // A GetOid failure partway returns whatever was already added.
                for (int i = 0; i < i_OidCount; i++)
                {
                    var olen = Marshal.SizeOf(typeof(TagSnmpOidValue));
                    retCode = NativeMethods.CNWIDCS_GetOid(recvPacketInstance, (uint)i, out IntPtr outOid);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"GetOid:{retCode}");

                        return result;

                    }

                    var curOid = Marshal.PtrToStructure<TagSnmpOidValue>(outOid);
                    if (curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHINSTANCE)
                        && curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHOBJECT))
                    {
                        if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_INTEGER)
                        {
                            // An INTEGER keeps only its first octet, boxed as a byte, as on the
                            // printer paths.
                            var byteValue = Marshal.ReadByte(curOid._value._ptr);
                            result.Add(curOid._oidStr, byteValue);
                        }
                        else if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_UINTEGER)
                        {
                            // Unlike the printer paths, a UINTEGER here is read as four raw bytes
                            // in host order, with no byte swap or native conversion.
                            var intValue = Marshal.ReadInt32(curOid._value._ptr);
                            result.Add(curOid._oidStr, intValue);
                        }
                        else
                        {
                            // The sysName string is read with the ANSI code page at the exact
                            // reply length, with no NUL trimming.
                            var stringValue = Marshal.PtrToStringAnsi(curOid._value._ptr, (int)curOid._value._len);
                            result.Add(curOid._oidStr, stringValue);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // After an exception the dictionary is returned as filled so far. With a single
                // OID, an entry is present only if Add had already run.
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                NativeMethods.CNWIDCS_DestroyPacket(sendPacketInstance);
                NativeMethods.CNWIDCS_DestroyPacket(recvPacketInstance);
                NativeMethods.CNWIDCS_DestroyCommInstance(commInstance);
                FullTrustTrace.TraceInfo("End");
            }
            return result;
        }

        /// <summary>
        ///SNMPv3対応確認（LLMNRの為に必要
        /// </summary>
        /// <returns></returns>
        private CNWIDCS_AUTH_ALG GetSupportAlg(string sendAddrSrt, string hostAddrSrt, uint hostNicIndex)
        {
            FullTrustTrace.TraceInfo("Start");
            // SHA-1 is the result of every early return, exception and failed query. A printer
            // that does not answer still gets a v3 attempt with SHA-1.
            CNWIDCS_AUTH_ALG auth_alg = CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;
            try
            {

                // The probe uses the same packet version as SnmpV1GetResponse. No v3 handles exist
                // yet when it is called.
                sendPacketInstance = NativeMethods.CNWIDCS_CreatePacket(1);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("sendPacketInstance could not be initialize");

                    return auth_alg;
                }

                recvPacketInstance = NativeMethods.CNWIDCS_CreatePacket(1);
                if (recvPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("recvPacketInstance could not be initialize");

                    return auth_alg;
                }
                // This query uses its own v1 packets, a community name different from the router
                // query, and separate native handles, all released in the finally below.
                CNWIDCS_ERROR_CODE retCode = NativeMethods.CNWIDCS_SetCommunityName(sendPacketInstance, "selnevel_admin");
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommunityName:{retCode}");

                    return auth_alg;
                }

                byte comand = (byte)CNWIDCS_SNMP_COMMAND.CNWIDCS_SNMP_COMMAND_GET_REQUEST;
                retCode = NativeMethods.CNWIDCS_SetCommand(sendPacketInstance, comand);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommand:{retCode}");

                    return auth_alg;
                }

                // Both OIDs go into one request, so a single reply carries the flag octet and the
                // data together.
                List<string> oids = new List<string>();
                // The order matters: the valid-flag OID goes ahead of the data OID, to match the
                // check order used when the reply is parsed.
                oids.Add(CNWIDCS_SNMP_OID_DOT11SUPPORTINFOVALIDOCTET0);
                oids.Add(CNWIDCS_SNMP_OID_DOT11SUPPORTINFODATA0);


                var targetOids = new TagSnmpOidValue[oids.Count];
                for (int i = 0; i < oids.Count; i++)
                {
                    targetOids[i] = new TagSnmpOidValue();
                    targetOids[i]._oidStr = oids[i];
                    targetOids[i]._syntax = (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NULL;
                    targetOids[i]._value = null;

                    retCode = NativeMethods.CNWIDCS_AddOid(sendPacketInstance, targetOids[i]);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"AddOid:{retCode}");

                        return auth_alg;
                    }
                }
                
                // The address info is rebuilt from the three separate arguments, so the probe
                // targets the same printer as the caller's later v3 request.
                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = sendAddrSrt,
                    _hostAddrSrt = hostAddrSrt,
                    _hostNicIndex = hostNicIndex
                };
                commInstance = NativeMethods.CNWIDCS_CreateCommInstance(ref ipInfo);

                bool retryFlg = false;

                retCode = NativeMethods.CNWIDCS_SetCommTimeOut(commInstance, 2000);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommTimeOut:{retCode}");
                    return auth_alg;
                }

                retCode = NativeMethods.CNWIDCS_SetMulticastTtl(commInstance, 2);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetMulticastTtl:{retCode}");
                    return auth_alg;
                }

                //リトライは２回まで
                for (int i = 0; i < 2; i++)
                {
                    // Two attempts at 2000 ms each mean a silent printer delays the caller's v3
                    // request by about 4 s before SHA-1 is assumed.
                    retCode = NativeMethods.CNWIDCS_Comm(commInstance, sendPacketInstance, recvPacketInstance);

                    if (retCode == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"Comm:{retCode}");
                    return auth_alg;
                }

                // An empty reply keeps SHA-1.
                var i_OidCount = NativeMethods.CNWIDCS_GetOidCount(recvPacketInstance);
                if (i_OidCount == 0)
                {
                    FullTrustTrace.TraceError($"GetOidCount:{retCode}");

                    return auth_alg;
                }

                for (int i = 0; i < i_OidCount; i++)
                {
                    var olen = Marshal.SizeOf(typeof(TagSnmpOidValue));
                    retCode = NativeMethods.CNWIDCS_GetOid(recvPacketInstance, (uint)i, out IntPtr outOid);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"GetOid:{retCode}");

                        return auth_alg;
                    }

                    // A NoSuchInstance or NoSuchObject varbind is skipped, not treated as a
                    // failure. If the valid-flag OID is missing in this way, the data varbind
                    // alone decides.
                    var curOid = Marshal.PtrToStructure<TagSnmpOidValue>(outOid);
                    if (curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHINSTANCE)
                        && curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHOBJECT))
                    {
                        // A NULL-syntax reply returns SHA-1 at once, even if a later varbind would
                        // have qualified for SHA-2.
                        if ((curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NULL))
                        {
                            //SHA-1の設定
                            FullTrustTrace.TraceInfo("DOT11SUPPORTINFOVALIDOCTET is null, so before 22 fall printer");
                            return auth_alg;
                        }
                        else if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_OCTETSTRING)
                        {
                            if (curOid._oidStr == CNWIDCS_SNMP_OID_DOT11SUPPORTINFOVALIDOCTET0)
                            {
                                // _initsetupauthenticationSupportFlagsOctet is a zero-based offset
                                // of 2, so the value must be at least three octets long. Anything
                                // shorter, or a null pointer, keeps SHA-1.
                                if (curOid._value == null || curOid._value._ptr == IntPtr.Zero
                                    || curOid._value._len <= _initsetupauthenticationSupportFlagsOctet)
                                {
                                    return auth_alg;
                                }
                                // The third octet is tested against 0x08. If the bit is clear,
                                // SHA-1 is returned without looking at the data varbind.
                                byte byteValue = Marshal.ReadByte(curOid._value._ptr + _initsetupauthenticationSupportFlagsOctet);
                                // Example: a third octet of 0x0C gives 0x0C & 0x08 = 0x08, so the
                                // data varbind is examined next. A third octet of 0x04 gives 0, so
                                // SHA-1 is returned.
                                if ((byteValue & _initsetupAuthSupport) == 0)
                                {
                                    return auth_alg;
                                }
                            }
                            // This gate only takes effect when the valid-octet varbind is
                            // processed before the data varbind. The loop follows the reply's
                            // varbind order.
                            if (curOid._oidStr == CNWIDCS_SNMP_OID_DOT11SUPPORTINFODATA0)
                            {
                                // Offset 24 is zero-based, so the data value needs at least 25
                                // octets. A shorter value returns the SHA-1 default.
                                if (curOid._value == null || curOid._value._ptr == IntPtr.Zero
                                    || curOid._value._len <= _initsetupauthenticationSupportValusOctet)
                                {
                                    return auth_alg;
                                }
                                // Only bit 0x04 of the 25th octet is tested, and it selects SHA-2.
                                // Every other outcome returns SHA-1. For example, 0x06 gives SHA-2
                                // and 0x02 gives SHA-1.
                                byte byteValue = Marshal.ReadByte(curOid._value._ptr + _initsetupauthenticationSupportValusOctet);
                                if ((byteValue & _initsetupAuthSupportFlags_SHA2) != 0)
                                {
                                    auth_alg = CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA2;
                                }
                                // The method returns here whatever the bit, so no varbind after
                                // the data one is read.
                                return auth_alg;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                NativeMethods.CNWIDCS_DestroyPacket(sendPacketInstance);
                NativeMethods.CNWIDCS_DestroyPacket(recvPacketInstance);
                NativeMethods.CNWIDCS_DestroyCommInstance(commInstance);
                FullTrustTrace.TraceInfo("End");
            }
            // This is reached when the loop ends without a decision, for example when both
            // varbinds are NoSuch or have INTEGER syntax, and after an exception. All of these
            // cases give SHA-1.
            return auth_alg;
        }

        /// <summary>
        /// 指定のプリンターのDNSとLLMNR情報を取得する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private object GetPrinterLlmnrInfo(object param)
        {
            // The result is a Dictionary<string, object> keyed by the DNS and LLMNR OIDs the
            // printer answered. INTEGER values are stored as bytes and other syntaxes as strings.
            FullTrustTrace.TraceInfo("Start");
            Dictionary<string, object> result = new Dictionary<string, object>();
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;
            try
            {
                if (param == null)
                {
                    FullTrustTrace.TraceError("parameter is null or invalid");

                    return result;
                }

                Dictionary<string, object> input_param = param as Dictionary<string, object>;
                object value = null;
                if (!input_param.TryGetValue("sendAddrSrt", out value)) return result;
                string _sendAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostAddrSrt", out value)) return result;
                string _hostAddrSrt = value.ToString();

                if (!input_param.TryGetValue("hostNicIndex", out value)) return result;
                uint _hostNicIndex = uint.Parse((string)value);

                //SNMPv3対応確認（LLMNRの為に必要
                CNWIDCS_AUTH_ALG auth_alg = GetSupportAlg(_sendAddrSrt, _hostAddrSrt, _hostNicIndex);


                // Unlike GetPrinterConnectivityInfo there is no v1 path here. These values are
                // read only over v3, after the algorithm probe above.
                sendPacketInstance = NativeMethods.CNWIDCS_CreatePacket((int)CNWIDCS_SNMP_VERSION.CNWIDCS_SNMP_VERSION_3);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("sendPacketInstance could not be initialize");

                    return result;
                }

                recvPacketInstance = NativeMethods.CNWIDCS_CreatePacket((int)CNWIDCS_SNMP_VERSION.CNWIDCS_SNMP_VERSION_3);
                if (recvPacketInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("recvPacketInstance could not be initialize");

                    return result;
                }

                CNWIDCS_ERROR_CODE retCode = CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_OTHER;

                // The reportable flag is set before the command, in the same order as the v3
                // connectivity query.
                retCode = NativeMethods.CNWIDCS_EnableReportableFlag(sendPacketInstance, true);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"EnableReportableFlag:{retCode}");

                    return result;
                }

                byte comand = (byte)CNWIDCS_SNMP_V3_COMMAND.CNWIDCS_SNMP_V3_COMMAND_GET_REQUEST;
                retCode = NativeMethods.CNWIDCS_SetCommand(sendPacketInstance, comand);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommand:{retCode}");
                    return result;
                }


                IntPtr outCommnd=IntPtr.Zero;
                retCode = NativeMethods.CNWIDCS_GetCommand(sendPacketInstance, out outCommnd);
                string strCommand = Marshal.PtrToStringAnsi(outCommnd);

                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommand:{retCode}");

                    return result;
                }

                // Ten OIDs go into one request: three for each DNS version and two for each LLMNR
                // version.
                List<string> oids = new List<string>();
                oids.Add(CNWIDCS_SNMP_OID_DNS4STATE_PRE);
                oids.Add(CNWIDCS_SNMP_OID_DNS4HOSTNAME_PRE);
                oids.Add(CNWIDCS_SNMP_OID_DNS4DOMAINNAME_PRE);

                oids.Add(CNWIDCS_SNMP_OID_DNS6STATE_PRE);
                oids.Add(CNWIDCS_SNMP_OID_DNS6HOSTNAME_PRE);
                oids.Add(CNWIDCS_SNMP_OID_DNS6DOMAINNAME_PRE);

                oids.Add(CNWIDCS_SNMP_OID_LLMNR4STATE_PRE);
                oids.Add(CNWIDCS_SNMP_OID_LLMNR4NAME_PRE);

                oids.Add(CNWIDCS_SNMP_OID_LLMNR6STATE_PRE);
                oids.Add(CNWIDCS_SNMP_OID_LLMNR6NAME_PRE);
                



                var targetOids = new TagSnmpOidValue[oids.Count];
                for (int i = 0; i < oids.Count; i++)
                {
                    targetOids[i] = new TagSnmpOidValue();
                    targetOids[i]._oidStr = oids[i];
                    targetOids[i]._syntax = (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NULL;
                    targetOids[i]._value = null;

                    retCode = NativeMethods.CNWIDCS_AddOid(sendPacketInstance, targetOids[i]);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"AddOid:{retCode}");

                        return 0;
                    }
                }


                TagIpAddressInfo ipInfo = new TagIpAddressInfo()
                {
                    _sendAddrSrt = _sendAddrSrt,
                    _hostAddrSrt = _hostAddrSrt,
                    _hostNicIndex = _hostNicIndex
                };
                // The comm instance uses the same address info as the algorithm probe, so both
                // queries reach the same printer.
                commInstance = NativeMethods.CNWIDCS_CreateCommInstance(ref ipInfo);

                bool retryFlg = false;

                retCode = NativeMethods.CNWIDCS_SetCommTimeOut(commInstance, 2000);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetCommTimeOut:{retCode}");
                    return result;
                }

                retCode = NativeMethods.CNWIDCS_SetMulticastTtl(commInstance, 2);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetMulticastTtl:{retCode}");
                    return result;
                }

                TagSmnpOctets authPass = new TagSmnpOctets();
                TagSmnpOctets privPass = new TagSmnpOctets();

                // The same USM setup as the connectivity query: user "initsetup", the probed auth
                // algorithm, empty octet structures and no privacy.
                retCode = NativeMethods.CNWIDCS_SetUsm(commInstance, "initsetup", (int)auth_alg, authPass, (int)CNWIDCS_PRIV_ALG.CNWIDCS_PRIV_ALG_NONE, privPass);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"SetUsm:{retCode}");
                    return result;
                }

                // Discovery has to succeed before Comm below. A failure returns an empty
                // dictionary.
                retCode = NativeMethods.CNWIDCS_DiscoveryV3(commInstance);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"DiscoveryV3:{retCode}");
                    return result;
                }

                //リトライは２回まで
                for (int i = 0; i < 2; i++)
                {
                    // Both attempts reuse the request packet and the discovered comm instance.
                    retCode = NativeMethods.CNWIDCS_Comm(commInstance, sendPacketInstance, recvPacketInstance);

                    if (retCode == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"Comm:{retCode}");
                    return result;
                }

                var msgIdLen = 0;
                IntPtr msgId = Marshal.AllocHGlobal(msgIdLen);
                retCode = NativeMethods.CNWIDCS_GetMsgId(sendPacketInstance, out msgId);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"GetMsgId:{retCode}");

                    return result;
                }

                var errorStatusLen = 0;
                IntPtr errorStatus = Marshal.AllocHGlobal(errorStatusLen);
                retCode = NativeMethods.CNWIDCS_GetErrorStatus(recvPacketInstance, out errorStatus);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"GetErrorStatus:{retCode}");

                    return result;
                }

                var errorIndexLen = 0;
                IntPtr errIndex = Marshal.AllocHGlobal(errorIndexLen);
                retCode = NativeMethods.CNWIDCS_GetErrorIndex(recvPacketInstance, out errIndex);
                if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceError($"GetErrorIndex:{retCode}");

                    return result;
                }

                // Zero varbinds return the empty dictionary, after the message ID and error reads
                // have already succeeded.
                var i_oidCount = NativeMethods.CNWIDCS_GetOidCount(recvPacketInstance);
                if (i_oidCount == 0)
                {
                    FullTrustTrace.TraceError($"GetOidCount:{retCode}");

                    return result;
                }

                for (int i = 0; i < i_oidCount; i++)
                {
                    var olen = Marshal.SizeOf(typeof(TagSnmpOidValue));
                    retCode = NativeMethods.CNWIDCS_GetOid(recvPacketInstance, (uint)i, out IntPtr outOid);
                    if (retCode != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        FullTrustTrace.TraceError($"GetOid:{retCode}");

                        return result;
                    }

                    var curOid = Marshal.PtrToStructure<TagSnmpOidValue>(outOid);
                    // Rows the printer does not implement are skipped. The dictionary then lacks
                    // those keys instead of holding empty values.
                    if (curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHINSTANCE)
                        && curOid._syntax != ((int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_NOSUCHOBJECT))
                    {
                        // 既に同じキーが存在したら処理を飛ばす
                        if (result.ContainsKey(curOid._oidStr))
                            continue;
                        // INTEGER state values keep their first byte only. Every other syntax is
                        // treated as text: UTF-8, cut at the first NUL.
                        if (curOid._syntax == (int)CNWIDCS_SNMP_VALUE_SYNTAX.CNWIDCS_SNMP_VALUE_SYNTAX_INTEGER)
                        {
                            // A state whose buffer starts with 1 is stored as (byte)1. The higher
                            // octets are not read.
                            var byteValue = Marshal.ReadByte(curOid._value._ptr);
                            result.Add(curOid._oidStr, byteValue);
                        }
                        else
                        {
                            //SJISだとエラーが出るプリンターが存在したたためUTFで実装
                            byte[] data = new byte[curOid._value._len];
                            Marshal.Copy(curOid._value._ptr, data, 0, (int)curOid._value._len);

                            // An empty or NUL-only name is stored as "", so its key is present
                            // with an empty value.
                            result.Add(curOid._oidStr, GetByteArrayToString(data));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception keeps the entries added so far, and the finally still destroys all
                // three handles.
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                NativeMethods.CNWIDCS_DestroyPacket(sendPacketInstance);
                NativeMethods.CNWIDCS_DestroyPacket(recvPacketInstance);
                NativeMethods.CNWIDCS_DestroyCommInstance(commInstance);
                FullTrustTrace.TraceInfo("End");
            }
            return result;
        }

        #endregion

        #region NativeMethods

        /// <summary>
        /// Declares the cnwidcs.dll entry points with the stdcall convention. Packet and comm
        /// handles are opaque IntPtrs that callers create, use within one method, and pass back to
        /// the Destroy functions.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// The relative path points to the 64-bit library folder.
            /// </summary>
            private const string CNWIDCSDLL = "..\\nativelib\\x64\\cnwidcs.dll";

            /// <summary>
            /// Returns IntPtr.Zero on failure, and every caller in this class checks for that
            /// before going on.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_CreatePacket", CallingConvention = CallingConvention.StdCall)]
            internal static extern IntPtr CNWIDCS_CreatePacket(int snmpVersion);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_DestroyPacket", CallingConvention = CallingConvention.StdCall)]
            internal static extern void CNWIDCS_DestroyPacket(IntPtr packetInstance);

            /// <summary>
            /// LPStr marshals the name as an ANSI string. With BestFitMapping off and
            /// ThrowOnUnmappableChar on, a character with no ANSI mapping throws instead of being
            /// replaced by a look-alike.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetCommunityName", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommunityName(IntPtr packetInstance, [MarshalAs(UnmanagedType.LPStr)] string communityName);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetMsgId", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetMsgId(IntPtr packetInstance, int msgId);

            /// <summary>
            /// The out value is a raw IntPtr filled by native code. Callers here act only on the
            /// returned error code.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetMsgId", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_GetMsgId(IntPtr packetInstance, out IntPtr outMsgId);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_EnableReportableFlag", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_EnableReportableFlag(IntPtr packetInstance, bool enable);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetContextName", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetContextName(IntPtr packetInstance, [MarshalAs(UnmanagedType.LPStr)] string contextName);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetCommand", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommand(IntPtr packetInstance, byte command);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetCommand", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_GetCommand(IntPtr packetInstance, out IntPtr outCommand);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetRequestId", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetRequestId(IntPtr packetInstance, int requestId);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetRequestId", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_GetRequestId(IntPtr packetInstance, out IntPtr outRequestId);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetErrorStatus", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_GetErrorStatus(IntPtr packetInstance, out IntPtr outErrorStatus);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetErrorIndex", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_GetErrorIndex(IntPtr packetInstance, out IntPtr outErrorStatus);

            /// <summary>
            /// [In] with LPStruct passes a pointer to a marshaled copy of the varbind, and changes
            /// made by native code are not copied back.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_AddOid", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_AddOid(IntPtr packetInstance, [In][MarshalAs(UnmanagedType.LPStruct)] TagSnmpOidValue oid);

            /// <summary>
            /// This returns a plain int count rather than an error code, and callers treat 0 as no
            /// data.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetOidCount", CallingConvention = CallingConvention.StdCall)]
            internal static extern int CNWIDCS_GetOidCount(IntPtr packetInstance);

            /// <summary>
            /// outOid points at a TagSnmpOidValue inside the packet. Callers read it with
            /// Marshal.PtrToStructure and copy its value out before destroying the packet.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetOid", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_GetOid(IntPtr packetInstance, uint index, out IntPtr outOid);

            /// <summary>
            /// Takes the value octets of a received varbind and writes the integer to a
            /// pointer-sized out value, which callers narrow with ToInt32.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_OctetsToInt", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_OctetsToInt(IntPtr packetInstance, [In][MarshalAs(UnmanagedType.LPStruct)] TagSmnpOctets octets, out IntPtr outIntValue);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_OctetsToUnsignedInt", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_OctetsToUnsignedInt(IntPtr packetInstance, [In][MarshalAs(UnmanagedType.LPStruct)] TagSmnpOctets octets, out IntPtr outUnsignedIntValue);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_IntToOctets", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_IntToOctets(IntPtr packetInstance, int intValue, out IntPtr outOctets);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_UnsignedIntToOctets", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_UnsignedIntToOctets(IntPtr packetInstance, uint uintValue, out IntPtr outOctets);

            /// <summary>
            /// The address struct is passed by ref. Callers build it in managed code just before
            /// this call.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_CreateCommInstance", CallingConvention = CallingConvention.StdCall)]
            internal static extern IntPtr CNWIDCS_CreateCommInstance(ref TagIpAddressInfo ipInfo);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_DestroyCommInstance", CallingConvention = CallingConvention.StdCall)]
            internal static extern void CNWIDCS_DestroyCommInstance(IntPtr commInstance);

            /// <summary>
            /// The callers in this class always pass 2000 here, and each attempt in their two-try
            /// loops uses it.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetCommTimeOut", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommTimeOut(IntPtr commInstance, uint sockTimeout);

            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetMulticastTtl", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetMulticastTtl(IntPtr commInstance, uint ttl);

            /// <summary>
            /// Performs one request and reply per call. The callers wrap it in a two-attempt loop
            /// and stop at the first SUCCESS.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_Comm", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_Comm(IntPtr commInstance, IntPtr sendPacketInstance, IntPtr recvPacketInstance);

            /// <summary>
            /// The octet structures are passed by value. The callers pass default-constructed ones
            /// and select no privacy algorithm.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetUsm", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_SetUsm(IntPtr commInstance, [MarshalAs(UnmanagedType.LPStr)] string userName, int authAlg, TagSmnpOctets authPass, int privAlg, TagSmnpOctets privPass);

            /// <summary>
            /// On the v3 paths this is called after SetUsm and before Comm, and a failure there
            /// ends the query.
            /// </summary>
            [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_DiscoveryV3", CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWIDCS_ERROR_CODE CNWIDCS_DiscoveryV3(IntPtr commInstance);
        }

        #endregion
    }
}
