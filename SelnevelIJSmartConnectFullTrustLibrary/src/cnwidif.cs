using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using static Selnevel.IJ.SmartConnect.FullTrust.Common.FullTrustTrace;



namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    [Serializable]
    public class Cnwidif : ILibraryContext
    {
        #region P/Invoke

        internal static class NativeMethods
        {
            /// <summary>
            /// This is a relative path, so loading depends on where the process resolves it from.
            /// The x64 folder means the host process must be 64-bit.
            /// </summary>
            const string CNWIDIFDLL = @"..\nativelib\x64\cnwidif.dll";

            /// <summary>
            /// インスタンスの作成
            /// </summary>
            /// <returns>インスタンスハンドル</returns>
            [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_CreateInstance", CallingConvention = CallingConvention.StdCall)]
            internal static extern IntPtr CNWIDIF_CreateInstance();

            /// <summary>
            /// インスタンスの解放
            /// </summary>
            /// <param name="instance"></param>
            [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
            internal static extern void CNWIDIF_DestroyInstance(IntPtr instance);

            /// <summary>
            /// タイムアウトの設定
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="timeoutMillis"></param>
            /// <param name="type"></param>
            /// <returns></returns>
            [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_SetTimeout", CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_SetTimeout(
                IntPtr instance,
                uint timeoutMillis,
                int type
            );

            /// <summary>
            /// インターフェースの情報集
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="outInfoList"></param>
            /// <returns></returns>
            [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetIfInfo", CallingConvention = CallingConvention.StdCall)]
            internal static extern int CNWIDIF_GetIfInfo(
                IntPtr instance,
                out IntPtr outInfoList
            );

            /// <summary>
            /// アクセスポイントの情報集
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <param name="ssidStr"></param>
            /// <param name="outInfoList"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_GetApInfo",
              CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern int CNWIDIF_GetApInfo(
              IntPtr instance,
              uint ifIndex,
              byte[] ssidStr,
              out IntPtr outInfoList
            );

            /// <summary>
            /// アクセスポイントのセキュリティ情報集
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <param name="ssidStr"></param>
            /// <param name="outSecurityList"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_GetSecurity",
              CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern int CNWIDIF_GetSecurity(
              IntPtr instance,
              uint ifIndex,
              byte[] ssidStr,
              out IntPtr outSecurityList
            );

            /// <summary>
            /// アクセスポイントのパスワード
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <param name="ssidStr"></param>
            /// <param name="outPassword"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_GetPassword",
              CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern CnwidifError CNWIDIF_GetPassword(
              IntPtr instance,
              uint ifIndex,
              byte[] ssidStr,
              out IntPtr outPassword
            );

            /// <summary>
            /// アクセスポイントのWEPパスワード
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <param name="ssidStr"></param>
            /// <param name="outPassword"></param>
            /// <param name="outKeyIndex"></param>
            /// <returns></returns>
            [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetWepPassword", CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern CnwidifError CNWIDIF_GetWepPassword(
              IntPtr instance,
              uint ifIndex,
              byte[] ssidStr,
              out IntPtr outPassword,
              out int outKeyIndex
            );

            /// <summary>
            /// アクセスポイントとの接続
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <param name="ssidStr"></param>
            /// <param name="bssidStr"></param>
            /// <param name="password"></param>
            /// <param name="isTemporary"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_ConnectAp",
              CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern CnwidifError CNWIDIF_ConnectAp(
              IntPtr instance,
              uint ifIndex,
              byte[] ssidStr,
              [MarshalAs(UnmanagedType.LPStr)] string bssidStr,
              [MarshalAs(UnmanagedType.LPStr)] string password,
              bool isTemporary
            );

            /// <summary>
            /// アクセスポイント切断
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_DisconnectAp",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_DisconnectAp(
              IntPtr instance,
              uint ifIndex
            );

            /// <summary>
            /// IPv4リース取得
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_DhcpV4LeaseObtain",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_DhcpV4LeaseObtain(
              IntPtr instance,
              uint ifIndex
            );

            /// <summary>
            /// IPv4DHCP有効化
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_EnableDhcpV4",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_EnableDhcpV4(
              IntPtr instance,
              uint ifIndex
            );

            /// <summary>
            /// Ipv4手動設定をバックアップ
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_BackupIpv4ManualAddress",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_BackupIpv4ManualAddress(
              IntPtr instance,
              uint ifIndex
            );

            /// <summary>
            /// Ipv4手動設定をリストア
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ifIndex"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_RestoreIpv4ManualAddress",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_RestoreIpv4ManualAddress(
              IntPtr instance,
              uint ifIndex
            );

            /// <summary>
            /// 疎通確認
            /// </summary>
            /// <param name="instance"></param>
            /// <param name="ipAddressStr"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_Ping",
              CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern int CNWIDIF_Ping(
              IntPtr instance,
              [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr
            );

            /// <summary>
            /// ネットワークの場所の設定ウィザードを無効にする。
            /// </summary>
            /// <param name="instance"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_DisableNetworkLocationWizard",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_DisableNetworkLocationWizard(
              IntPtr instance
            );

            /// <summary>
            /// ネットワークの場所の設定ウィザードを復帰する。
            /// </summary>
            /// <param name="instance"></param>
            /// <returns></returns>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_RestoreNetworkLocationWizard",
              CallingConvention = CallingConvention.StdCall)]
            internal static extern CnwidifError CNWIDIF_RestoreNetworkLocationWizard(
              IntPtr instance
            );

            /// <summary>
            /// アクセスポイントの信号品質を取得する。
            /// </summary>
            [DllImport(
              CNWIDIFDLL,
              EntryPoint = "CNWIDIF_GetSignalQuality",
              CallingConvention = CallingConvention.StdCall,
              BestFitMapping = false,
              ThrowOnUnmappableChar = true)]
            internal static extern int CNWIDIF_GetSignalQuality(
              IntPtr instance,
              uint ifIndex,
              byte[] ssidStr,
              out IntPtr outSignalQualityList
            );
        }
        #endregion

        #region Fields

        /// <summary>
        /// This holds one native handle at a time. Every public operation creates it on entry and
        /// zeroes it on exit.
        /// </summary>
        System.IntPtr _instance = System.IntPtr.Zero;

        List<List<CnwidifApInfo>> _apinfo = new List<List<CnwidifApInfo>>();

        List<CnwidifIfInfo> _activeInterfaces = new List<CnwidifIfInfo>();

        List<CnwidifIfInfo> _activeWifi = new List<CnwidifIfInfo>();

        #endregion

        #region Public methods

        /// <summary>
        /// Unknown method names fall through and return null. Return types differ per method, so
        /// callers must know which shape to expect.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            object retVal = null;

            switch (methodName)
            {
                case "GetIfInfo":
                    retVal = GetIfInfo();
                    break;
                case "GetVirtualInterfacesInfo":
                    retVal = GetVirtualInterfacesInfo();
                    break;
                case "GetWiFiInfo":
                    retVal = GetWiFiInfo();
                    break;
                case "SearchClsModePrinter":
                    retVal = SearchClsModePrinter();
                    break;
                case "NicSignalQuality":
                    retVal = NicSignalQuality(param);
                    break;
                case "GetApInfoForGA":
                    retVal = GetApInfoForGA(param);
                    break;
            }

            return retVal;
        }


        #region Private methods

        /// <summary>
        /// This replaces _instance with a new native handle. Any earlier handle still held in the
        /// field is not destroyed here.
        /// </summary>
        bool Initialize()
        {
            try
            {
                FullTrustTrace.TraceInfo("Start");
                _instance = NativeMethods.CNWIDIF_CreateInstance();
                if (_instance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("instance could not be Initialize");
                    return false;
                }
                FullTrustTrace.TraceInfo("End");
                return true;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The handle is zeroed after destruction, so a later call to a wrapper without Initialize
        /// passes a zero handle.
        /// </summary>
        void DestroyInstance(ref IntPtr instance)
        {
            try
            {
                NativeMethods.CNWIDIF_DestroyInstance(instance);
                instance = System.IntPtr.Zero;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
        }

        /// <summary>
        /// This returns one flattened dictionary per adapter. List members are keyed by index, for
        /// example "Ipv4AddressList[0]_Ipv4AddressStr", so the keys vary with each adapter's
        /// address count.
        /// </summary>
        object GetIfInfo()
        {
            FullTrustTrace.TraceInfo("Start");
            var interfaces = new List<Dictionary<string, object>>();

            try
            {
                if (Initialize() == false) { return interfaces; }

                List<CnwidifIfInfo> cnwidifIfInfos;
                int interfaceCount = GetIfInfo(out cnwidifIfInfos);
                // A negative native return also reaches the loop below with an empty list, so it
                // ends in the same empty result.
                if (interfaceCount == 0)
                {
                    FullTrustTrace.TraceInfo("interfaceCount is 0");
                    return interfaces;
                }
                if (cnwidifIfInfos.Count == 0)
                {
                    FullTrustTrace.TraceInfo("interfaceInfoList count is 0");
                    return interfaces;
                }

                foreach (var cnwidifIfInfo in cnwidifIfInfos)
                {
                    var interfaceInfo = new Dictionary<string, object>();
                    //IfIndex
                    interfaceInfo.Add("IfIndex", cnwidifIfInfo.IfIndex);
                    FullTrustTrace.TraceInfo($"IfIndex: {cnwidifIfInfo.IfIndex}");
                    //MacAddressStr
                    interfaceInfo.Add("MacAddressStr", cnwidifIfInfo.MacAddressStr);
                    FullTrustTrace.TraceInfo("MacAddressStr: " + cnwidifIfInfo.MacAddressStr);
                    //IsEnable
                    interfaceInfo.Add("IsEnable", cnwidifIfInfo.IsEnable);
                    FullTrustTrace.TraceInfo($"IsEnable: {cnwidifIfInfo.IsEnable}");
                    //IsIpv4Enable
                    interfaceInfo.Add("IsIpv4Enable", cnwidifIfInfo.IsIpv4Enable);
                    FullTrustTrace.TraceInfo($"IsIpv4Enable: {cnwidifIfInfo.IsIpv4Enable}");
                    //IsDhcpv4Enable
                    interfaceInfo.Add("IsDhcpv4Enable", cnwidifIfInfo.IsDhcpv4Enable);
                    FullTrustTrace.TraceInfo($"IsDhcpv4Enable: {cnwidifIfInfo.IsDhcpv4Enable}");
                    //Ipv4AddressList
                    interfaceInfo.Add("Ipv4AddressCount", cnwidifIfInfo.Ipv4AddressCount);
                    FullTrustTrace.TraceInfo($"Ipv4AddressCount: {cnwidifIfInfo.Ipv4AddressCount}");
                    if (cnwidifIfInfo.Ipv4AddressCount != 0)
                    {
                        for (int i = 0; i < cnwidifIfInfo.Ipv4AddressCount; i++)
                        {
                            interfaceInfo.Add("Ipv4AddressList[" + i + "]_Ipv4AddressStr", cnwidifIfInfo.Ipv4AddressList[i].Ipv4AddressStr);
                            FullTrustTrace.TraceInfo($"Ipv4AddressStr[" + i + "]: " + cnwidifIfInfo.Ipv4AddressList[i].Ipv4AddressStr);
                            interfaceInfo.Add("Ipv4AddressList[" + i + "]_Ipv4NetMaskAddressStr", cnwidifIfInfo.Ipv4AddressList[i].Ipv4NetMaskAddressStr);
                            FullTrustTrace.TraceInfo($"Ipv4NetMaskAddressStr[" + i + "]: " + cnwidifIfInfo.Ipv4AddressList[i].Ipv4NetMaskAddressStr);
                            interfaceInfo.Add("Ipv4AddressList[" + i + "]_IsDhcpv4Enable", cnwidifIfInfo.Ipv4AddressList[i].IsDhcpv4Enable);
                            FullTrustTrace.TraceInfo($"IsDhcpv4Enable[" + i + "]: " + cnwidifIfInfo.Ipv4AddressList[i].IsDhcpv4Enable);
                        }
                    }
                    //Ipv4RouterList
                    interfaceInfo.Add("Ipv4RouterCount", cnwidifIfInfo.Ipv4RouterCount);
                    FullTrustTrace.TraceInfo($"Ipv4RouterCount: {cnwidifIfInfo.Ipv4RouterCount}");
                    if (cnwidifIfInfo.Ipv4AddressCount != 0)
                    {
                        for (int i = 0; i < cnwidifIfInfo.Ipv4RouterCount; i++)
                        {
                            interfaceInfo.Add("Ipv4RouterList[" + i + "]_Ipv4RouterAddressStr", cnwidifIfInfo.Ipv4RouterList[i].Ipv4RouterAddressStr);
                            FullTrustTrace.TraceInfo($"Ipv4RouterAddressStr[" + i + "]: " + cnwidifIfInfo.Ipv4RouterList[i].Ipv4RouterAddressStr);
                            interfaceInfo.Add("Ipv4RouterList[" + i + "]_IsDhcpv4Enable", cnwidifIfInfo.Ipv4RouterList[i].IsDhcpv4Enable);
                            FullTrustTrace.TraceInfo($"IsDhcpv4Enable[" + i + "]: " + cnwidifIfInfo.Ipv4RouterList[i].IsDhcpv4Enable);
                        }
                    }
                    //IsIpv6Enable
                    interfaceInfo.Add("IsIpv6Enable", cnwidifIfInfo.IsIpv6Enable);
                    FullTrustTrace.TraceInfo($"IsIpv6Enable: {cnwidifIfInfo.IsIpv6Enable}");
                    //Ipv6AddressList
                    interfaceInfo.Add("Ipv6AddressCount", cnwidifIfInfo.Ipv6AddressCount);
                    FullTrustTrace.TraceInfo($"Ipv6AddressCount: {cnwidifIfInfo.Ipv6AddressCount}");
                    if (cnwidifIfInfo.Ipv6AddressCount != 0)
                    {
                        for (int i = 0; i < cnwidifIfInfo.Ipv6AddressCount; i++)
                        {
                            interfaceInfo.Add("Ipv6AddressList[" + i + "]_Ipv6AddressStr", cnwidifIfInfo.Ipv6AddressList[i].Ipv6AddressStr);
                            FullTrustTrace.TraceInfo($"Ipv6AddressStr[" + i + "]: " + cnwidifIfInfo.Ipv6AddressList[i].Ipv6AddressStr);
                            interfaceInfo.Add("Ipv6AddressList[" + i + "]_Ipv6PrefixLength", cnwidifIfInfo.Ipv6AddressList[i].Ipv6PrefixLength);
                            FullTrustTrace.TraceInfo($"Ipv6RouterAddressStr[" + i + "]: " + cnwidifIfInfo.Ipv6AddressList[i].Ipv6PrefixLength);
                        }
                    }
                    //Ipv6RouterList
                    interfaceInfo.Add("Ipv6RouterCount", cnwidifIfInfo.Ipv6RouterCount);
                    if (cnwidifIfInfo.Ipv6RouterCount != 0)
                    {
                        for (int i = 0; i < cnwidifIfInfo.Ipv6RouterCount; i++)
                        {
                            interfaceInfo.Add("Ipv6RouterList[" + i + "]_Ipv6RouterAddressStr", cnwidifIfInfo.Ipv6RouterList[i].Ipv6RouterAddressStr);
                        }
                    }
                    //IsWlan
                    interfaceInfo.Add("IsWlan", cnwidifIfInfo.IsWlan);
                    FullTrustTrace.TraceInfo($"IsWlan: {cnwidifIfInfo.IsWlan}");
                    //IsPowerOnWlan
                    interfaceInfo.Add("IsPowerOnWlan", cnwidifIfInfo.IsPowerOnWlan);
                    FullTrustTrace.TraceInfo($"IsPowerOnWlan: {cnwidifIfInfo.IsPowerOnWlan}");
                    //IsConnectWlan
                    interfaceInfo.Add("IsConnectWlan", cnwidifIfInfo.IsConnectWlan);
                    FullTrustTrace.TraceInfo($"IsConnectWlan: {cnwidifIfInfo.IsConnectWlan}");
                    //ConnectSsidStr
                    interfaceInfo.Add("ConnectSsidStr", cnwidifIfInfo.GetSsidString());
                    FullTrustTrace.TraceInfo("ConnectSsidStr: " + cnwidifIfInfo.GetSsidString());
                    //ConnectChannel
                    interfaceInfo.Add("ConnectChannel", cnwidifIfInfo.ConnectChannel);
                    FullTrustTrace.TraceInfo($"ConnectChannel: {cnwidifIfInfo.ConnectChannel}");
                    //IsBluetooth
                    interfaceInfo.Add("IsBluetooth", cnwidifIfInfo.IsBluetooth);
                    FullTrustTrace.TraceInfo($"IsBluetooth: {cnwidifIfInfo.IsBluetooth}");

                    interfaces.Add(interfaceInfo);
                }



            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return interfaces;
        }

        object GetVirtualInterfacesInfo()
        {
            FullTrustTrace.TraceInfo("Start");

            var interfaces = new List<Dictionary<string, object>>();
            try
            {
                // ConnectorPresent=0 selects adapters without a physical connector. This query
                // needs only WMI, not the native instance. Name is listed twice in the select, and
                // the duplicate has no effect on the result.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\StandardCimv2", "select Name, Name, DeviceID from MSFT_NetAdapter where ConnectorPresent=0");
                if (searcher == null) return interfaces;

                ManagementObjectCollection results = searcher.Get();
                if (results == null) return interfaces;

                foreach (ManagementObject result in results)
                {
                    string name = result["Name"]?.ToString();
                    string deviceId = result["DeviceID"]?.ToString();
                    FullTrustTrace.TraceInfo("virtual interface name is " + name);
                    FullTrustTrace.TraceInfo("virtual interface of deviceId is  " + deviceId);
                    var info = new Dictionary<string, object>();
                    info.Add("interfaceName", name);
                    info.Add("deviceID", deviceId);
                    interfaces.Add(info);
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                FullTrustTrace.TraceInfo("End");
            }

            return interfaces;
        }

        /// <summary>
        /// This fills _activeInterfaces with enabled, powered-on WLAN adapters and returns their
        /// count as a boxed int. It returns null only when the native instance cannot be created,
        /// and callers test for exactly that.
        /// </summary>
        object GetWiFiInfo()
        {
            FullTrustTrace.TraceInfo("Start");
            try
            {
				if (Initialize() == false) { return null; }
				
                // The list is replaced on every call. Callers that read _activeInterfaces
                // afterwards see only this call's result.
                _activeInterfaces = new List<CnwidifIfInfo>();
                List<CnwidifIfInfo> cnwidifIfInfos;
                int interfaceCount = GetIfInfo(out cnwidifIfInfos);
                if (interfaceCount == 0)
                {
                    FullTrustTrace.TraceInfo("interfaceCount is 0");
                    return 0;
                }
                if (cnwidifIfInfos.Count == 0)
                {
                    FullTrustTrace.TraceInfo("interfaceInfoList count is 0");
                    return 0;
                }

                foreach (var cnwidifIfInfo in cnwidifIfInfos)
                {
                    // Bluetooth adapters are excluded first, whatever their other flags say.
                    if (cnwidifIfInfo.IsBluetooth)
                    {
                        FullTrustTrace.TraceInfo($"Excluded {cnwidifIfInfo.IfIndex} for IsBluetooth");
                        continue;
                    }
                    if (cnwidifIfInfo.IsEnable == false)
                    {
                        FullTrustTrace.TraceInfo($"Excluded {cnwidifIfInfo.IfIndex} for disable");
                        continue;
                    }
                    if (cnwidifIfInfo.IsWlan == false)
                    {
                        FullTrustTrace.TraceInfo($"Excluded {cnwidifIfInfo.IfIndex} for not Wlan");
                        continue;
                    }
                    // Adapters that report Wi-Fi with the radio switched off cannot scan, so they
                    // are left out.
                    if (cnwidifIfInfo.IsWlan == true && cnwidifIfInfo.IsPowerOnWlan == false)
                    {
                        FullTrustTrace.TraceInfo($"Excluded {cnwidifIfInfo.IfIndex} for Power Off Wlan");
                        continue;
                    }
                    _activeInterfaces.Add(cnwidifIfInfo);
                }

            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return _activeInterfaces.Count;
        }

        /// <summary>
        /// This finds printers offering a direct wireless connection by scanning every active Wi-Fi
        /// adapter for SSIDs with the printer prefixes.
        /// </summary>
        object SearchClsModePrinter()
        {
            FullTrustTrace.TraceInfo("Start");
            var printers = new Dictionary<string, Dictionary<string, object>>();
            try
            {
				if (Initialize() == false) { return null; }
				DestroyInstance(ref _instance);
				
                // GetWiFiInfo creates and destroys its own native instance. This works because
                // each later helper initializes again on its own.
                var unUsed = GetWiFiInfo();
                if (unUsed == null)
                {
                    FullTrustTrace.TraceError("not active interface");
                    return printers;
                }

                // The loop reads _activeInterfaces, which GetWiFiInfo just refilled. Its return
                // value is only checked for null.
                for (int i = 0; i < _activeInterfaces.Count; i++)
                {
                    var printer = new Dictionary<string, object>();

                    var apInfos = new List<CnwidifApInfo>();
                    var count = GetApInfo(_activeInterfaces[i].IfIndex, new byte[1], out apInfos);

                    if (count == 0)
                    {
                        FullTrustTrace.TraceInfo("AP Count is 0");
                    }
                    else if (apInfos.Count == 0)
                    {
                        FullTrustTrace.TraceInfo("AP Info Count is 0");
                    }
                    else
                    {
                        for (int cnt = 0; cnt < count; cnt++)
                        {
                            // The SSID prefixes are a substring match, so they match anywhere in
                            // the SSID, not just at the start.
                            if (apInfos[cnt].GetSsidString().Contains("Selnevel_ij_") || apInfos[cnt].GetSsidString().Contains("Selnevel_ep_"))
                            {
                                // If the same SSID appears twice on one interface, the Rssi of the
                                // later entry is kept.
                                printer[apInfos[cnt].GetSsidString()] = apInfos[cnt].Rssi;
                                FullTrustTrace.TraceInfo($"Detected CLS mode printer SSID: {apInfos[cnt].GetSsidString()} Rssi: {apInfos[cnt].Rssi} by NicIndex: {_activeInterfaces[i].IfIndex.ToString()}");
                            }
                        }
                        // Only interfaces with at least one matching SSID are added. The result
                        // maps an ifIndex string to an SSID-to-Rssi dictionary.
                        if (printer.Count != 0)
                            printers.Add(_activeInterfaces[i].IfIndex.ToString(), printer);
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
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return printers;
        }
        /// <summary>
        /// This returns the strongest signal quality for one SSID on one adapter. It returns 0
        /// whenever a parameter is missing, the native call fails or nothing is found, so 0 cannot
        /// tell "no signal" from "error".
        /// </summary>
        object NicSignalQuality(object param)
        {
            FullTrustTrace.TraceInfo("Start");
            int maxSignalQuality = 0;
            try
            {
                if (Initialize() == false) { return maxSignalQuality; }

                Dictionary<string, string> optionDic = param as Dictionary<string, string>;
                if (optionDic == null) return maxSignalQuality;
                if (optionDic.Count == 0) return maxSignalQuality;

                string value = "";
                if (optionDic.TryGetValue("ifIndex", out value) == false) return maxSignalQuality;
                string ifIndex = value;
                FullTrustTrace.TraceInfo("ifIndex param:  " + ifIndex);

                if (optionDic.TryGetValue("ssidStr", out value) == false) return maxSignalQuality;
                string ssidStr = value;
                FullTrustTrace.TraceInfo("ssidStr param:  " + ssidStr);

                if (ifIndex == "" || ssidStr == "") return maxSignalQuality;

                var signalQualityList = new List<int>();
                byte[] ssid = Encoding.UTF8.GetBytes(ssidStr + "\0");
                // A non-numeric or negative ifIndex makes uint.Parse throw. The catch below then
                // leaves the result at 0.
                DestroyInstance(ref _instance);
                int result = GetSignalQuality(uint.Parse(ifIndex), ssid, out signalQualityList);

                // A negative native return is an error code. It is cast to CnwidifError only so
                // the trace shows its name.
                if (result < 0)
                {
                    FullTrustTrace.TraceError(string.Format("GetSignalQuality:{0}", (CnwidifError)result));
                    return maxSignalQuality;
                }

                // The highest reading wins. For example, readings 40, 72 and 65 return 72. An
                // empty list returns 0.
                foreach (var value_ in signalQualityList)
                {
                    FullTrustTrace.TraceInfo("SignalQuality:" + value_.ToString());
                    if (maxSignalQuality < value_)
                    {
                        maxSignalQuality = value_;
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
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return maxSignalQuality;
        }


        /// <summary>
        /// This builds the access point summary used for statistics: the number of visible APs, the
        /// number of repeated AP entries, and the channel and first security code of the connected
        /// SSID. All values are returned as strings.
        /// </summary>
        object GetApInfoForGA(object param)
        {
            FullTrustTrace.TraceInfo("Start");
            var retVal = new Dictionary<string, object>();
            try
            {

                // The caller must pass a Dictionary<string, string> holding "ifIndex" and
                // "connectSsid". Any other shape returns an empty result.
                Dictionary<string, string> optionDic = param as Dictionary<string, string>;
                if (optionDic == null) return retVal;
                if (optionDic.Count == 0) return retVal;

                string value = "";
                if (optionDic.TryGetValue("ifIndex", out value) == false) return retVal;
                string ifIndex = value;
                FullTrustTrace.TraceInfo("ifIndex param:  " + ifIndex);

                if (optionDic.TryGetValue("connectSsid", out value) == false) return retVal;
                string connectSsid = value;
                FullTrustTrace.TraceInfo("connectSsid param:  " + connectSsid);

                // Both keys must be present and non-empty. Any missing value yields an empty
                // dictionary rather than an error.
                if (ifIndex == "" || connectSsid == "") return retVal;

				// GetWiFiInfo returns null only when the native instance cannot be created. A
				// count of zero active Wi-Fi adapters still passes this check.
				if (GetWiFiInfo() == null)
                {
                    FullTrustTrace.TraceError("not active interface");
                    return retVal;
                }

                var apInfos = new List<CnwidifApInfo>();
                // The empty SSID (a lone NUL: the library reads an SSID up to its NUL) is passed to
                // ask for every visible access point, not one SSID. GetApInfo makes and destroys its
                // own native instance.
                var count = GetApInfo(uint.Parse(ifIndex), new byte[1], out apInfos);

                if (count == 0)
                {
                    FullTrustTrace.TraceInfo("AP Count is 0");
                    return retVal;
                }
                else if (apInfos.Count == 0)
                {
                    FullTrustTrace.TraceInfo("AP Info Count is 0");
                    return retVal;
                }

                // After this loop, subScript is the position of the first access point whose SSID
                // equals connectSsid. A duplicate SSID further down the list is never selected.
                int subScript = 0;
                foreach (var e in apInfos)
                {
                    if (e.GetSsidString() == connectSsid)
                    {
                        break;
                    }
                    subScript++;
                }

                var securityCodeArray = new List<CnwidifSecurityCode>();
                // The SSID is re-encoded as UTF-8 from the decoded string, not passed as the raw
                // 32 bytes. Bytes that do not survive the UTF-8 round trip can make the native
                // lookup miss.
                byte[] ssid = Encoding.UTF8.GetBytes(apInfos[subScript].GetSsidString() + "\0");
                int detailCount = GetSecurity(uint.Parse(ifIndex), ssid, out securityCodeArray);

                if (detailCount <= 0)
                {
                    FullTrustTrace.TraceInfo("AP Count is 0");
                    return retVal;
                }
                else if (securityCodeArray.Count == 0)
                {
                    FullTrustTrace.TraceInfo("AP Info Count is 0");
                    return retVal;
                }

                // This groups by CnwidifApInfo equality and counts the distinct values that occur
                // more than once, not the extra copies. For example, three equal entries plus two
                // other equal entries give 2.
                var same = apInfos.GroupBy(name => name)
                            .Where(name => name.Count() > 1)
                            .Select(group => group.Key)
                            .ToList();

                retVal.Add("APCount", count.ToString());
                retVal.Add("SameSsidCount", same.Count.ToString());
                retVal.Add("ConnectApChannel", apInfos[subScript].Channel.ToString());
                // Only the first security code the native layer returns is reported, even when an
                // access point lists several.
                retVal.Add("ConnectApSecurity", securityCodeArray[0].ToString());
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                // Always runs, even after an early return. It releases whichever native instance
                // is current at this point, which is the one made by the last helper that ran.
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return retVal;
        }

        #endregion

        #endregion

        #region Private C#(.NET) methods

        /// <summary>
        /// タイムアウトの設定
        /// </summary>
        /// <param name="timeoutMillis"></param>
        /// <param name="type"></param>
        /// <returns>CnwidifError</returns>
        public CnwidifError SetTimeout(uint timeoutMillis, CnwidifTimeoutCode type)
        {
            FullTrustTrace.TraceInfo("Start");
            var retVal = CnwidifError.CnwidifError_CODE_OTHER;
            try
            {
                if (Initialize() == false) { return retVal; }

                retVal = NativeMethods.CNWIDIF_SetTimeout(
                  _instance,
                  timeoutMillis,
                  ((int)type)
                );
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }
            return retVal;
        }

        /// <summary>
        /// インターフェース情報の取得
        /// </summary>
        /// <param name="cnwidifIfInfos">インターフェースリスト</param>
        /// <returns>件数</returns>
        int GetIfInfo(out List<CnwidifIfInfo> cnwidifIfInfos)
        {
            FullTrustTrace.TraceInfo("Start");
            int retVal = 0;
            cnwidifIfInfos = new List<CnwidifIfInfo>();
            try
            {
                //WLANインタフェース情報群
                IntPtr outInfoList;
                retVal = NativeMethods.CNWIDIF_GetIfInfo(
                  _instance, out outInfoList);
                // Zero or a negative error code leaves the out list empty. Callers receive the raw
                // value.
                if (retVal <= 0)
                {
                    FullTrustTrace.TraceInfo("If Count is 0");
                    return retVal;
                }

                int iTagIfInfo;

                FullTrustTrace.TraceInfo($"If Count: {retVal}");


                iTagIfInfo = Marshal.SizeOf(typeof(TagIfInfo));
                for (int index = 0; index < retVal; index++)
                {
                    // Elements are laid out back to back in native memory. For example, with an
                    // element size of 120 bytes, index 2 starts 240 bytes after outInfoList. The
                    // managed struct layout must match the native one exactly.
                    var posIfInfo = (IntPtr)(outInfoList + (iTagIfInfo * index));

                    TagIfInfo tagIfInfo = (TagIfInfo)Marshal.PtrToStructure(posIfInfo, typeof(TagIfInfo));

                    //Copy to marshal byte Array for ssid of interface info
                    byte[] ssidStr = new byte[32];
                    // When there is no connected SSID pointer, the 32-byte buffer stays all zeros,
                    // and that is what reaches CnwidifIfInfo.
                    if (tagIfInfo._connectSsidStr != IntPtr.Zero && tagIfInfo._connectSsidStr.ToString() != "0")
                    {
                        // This always copies 32 bytes, the largest possible 802.11 SSID. The
                        // native buffer must be at least that long.
                        Marshal.Copy(tagIfInfo._connectSsidStr, ssidStr, 0, 32);
                    }

                    //WLANインタフェース情報
                    var interfaceInfo = new CnwidifIfInfo(tagIfInfo, (ssidStr != null) ? ssidStr as byte[] : new byte[32])
                    {
                        //IPv4アドレス情報群
                        Ipv4AddressList = new List<CnwidifIpv4AddressInfo>(),
                        //IPv4ルータ情報群
                        Ipv4RouterList = new List<CnwidifIpv4RouterInfo>(),
                        //IPv6アドレス情報群
                        Ipv6AddressList = new List<CnwidifIpv6AddressInfo>(),
                        //IPv6ルータ情報群
                        Ipv6RouterList = new List<CnwidifIpv6RouterInfo>()
                    };

                    int iTagIpv4AddressInfo = Marshal.SizeOf(typeof(TagIpv4AddressInfo));
                    // Each nested list is read with the same stride arithmetic, using the count
                    // and base pointer carried in the interface struct.
                    for (int j = 0; j < tagIfInfo._ipv4AddressCount; j++)
                    {
                        IntPtr posIpv4Address = tagIfInfo._ipv4AddressList + (iTagIpv4AddressInfo * j);
                        //IPv4アドレス情報
                        TagIpv4AddressInfo tagIpv4AddressInfo = (TagIpv4AddressInfo)Marshal.PtrToStructure(posIpv4Address, typeof(TagIpv4AddressInfo));
                        interfaceInfo.Ipv4AddressList.Add(new CnwidifIpv4AddressInfo(tagIpv4AddressInfo));
                    }

                    int iTagIpv4RouterInfo = Marshal.SizeOf(typeof(TagIpv4RouterInfo));
                    for (int j = 0; j < tagIfInfo._ipv4RouterCount; j++)
                    {
                        IntPtr posIpv4Router = tagIfInfo._ipv4RouterList + (iTagIpv4RouterInfo * j);
                        //IPv4ルータ情報
                        TagIpv4RouterInfo tagIpv4RouterInfo = (TagIpv4RouterInfo)Marshal.PtrToStructure(posIpv4Router, typeof(TagIpv4RouterInfo));
                        interfaceInfo.Ipv4RouterList.Add(new CnwidifIpv4RouterInfo(tagIpv4RouterInfo));
                    }

                    int iTagIpv6AddressInfo = Marshal.SizeOf(typeof(TagIpv6AddressInfo));
                    for (int j = 0; j < tagIfInfo._ipv6AddressCount; j++)
                    {
                        IntPtr posIpv6Address = tagIfInfo._ipv6AddressList + (iTagIpv6AddressInfo * j);
                        //IPv6アドレス情報
                        TagIpv6AddressInfo tagIpv6AddressInfo = (TagIpv6AddressInfo)Marshal.PtrToStructure(posIpv6Address, typeof(TagIpv6AddressInfo));
                        interfaceInfo.Ipv6AddressList.Add(new CnwidifIpv6AddressInfo(tagIpv6AddressInfo));
                    }

                    int iTagIpv6RouterInfo = Marshal.SizeOf(typeof(TagIpv6RouterInfo));
                    for (int j = 0; j < tagIfInfo._ipv6RouterCount; j++)
                    {
                        IntPtr posIpv6Router = tagIfInfo._ipv6RouterList + (iTagIpv6RouterInfo * j);
                        //IPv6ルータ情報
                        TagIpv6RouterInfo tagIpv6RouterInfo = (TagIpv6RouterInfo)Marshal.PtrToStructure(posIpv6Router, typeof(TagIpv6RouterInfo));
                        interfaceInfo.Ipv6RouterList.Add(new CnwidifIpv6RouterInfo(tagIpv6RouterInfo));
                    }

                    cnwidifIfInfos.Add(interfaceInfo);
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                FullTrustTrace.TraceInfo("End");
            }

            return retVal;
        }

        /// <summary>
        /// APの情報取得
        /// </summary>
        /// <param name="ifIndex">インターフェースインデックス</param>
        /// <param name="ssid">ssidデータ配列</param>
        /// <param name="apInfos">APインフォ配列</param>
        /// <returns>件数</returns>
        int GetApInfo(uint ifIndex, byte[] ssid, out List<CnwidifApInfo> apInfos)
        {
            FullTrustTrace.TraceInfo("Start");
            int retVal = 0;
            apInfos = new List<CnwidifApInfo>();
            try
            {
                if (Initialize() == false) { return retVal; }

                //APリスト情報群
                IntPtr outInfoList;
                retVal = NativeMethods.CNWIDIF_GetApInfo(
                  _instance, ifIndex, ssid, out outInfoList);
                if (retVal <= 0)
                {
                    return retVal;
                }

                int iTagApInfo;

                iTagApInfo = Marshal.SizeOf(typeof(TagApInfo));
                for (int index = 0; index < retVal; index++)
                {
                    var posApInfo = (IntPtr)(outInfoList + (iTagApInfo * index));
                    TagApInfo tagApInfo = (TagApInfo)Marshal.PtrToStructure(posApInfo, typeof(TagApInfo));


                    byte[] ssidstr = new byte[32];

                    // This reads 32 bytes from each AP's SSID pointer. The pointer must be valid
                    // for every element the native call returns.
                    Marshal.Copy(tagApInfo._ssidStr, ssidstr, 0, 32);
                    apInfos.Add(new CnwidifApInfo(tagApInfo, ssidstr));

                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return retVal;
        }


        /// <summary>
        /// アクセスポイントのセキュリティの取得
        /// </summary>
        /// <param name="ifIndex">インターフェースインデックス</param>
        /// <param name="ssidStr"></param>
        /// <param name="outSecurityList"></param>
        /// <returns></returns>
        int GetSecurity(uint ifIndex, byte[] ssidStr, out List<CnwidifSecurityCode> outSecurityList)
        {
            FullTrustTrace.TraceInfo("Start");
            int retVal = 0;
            outSecurityList = new List<CnwidifSecurityCode>();

            try
            {
                if (Initialize() == false) { return retVal; }

                IntPtr securityCodeArray;
                retVal = NativeMethods.CNWIDIF_GetSecurity(
                  _instance, ifIndex, ssidStr, out securityCodeArray);
                if (retVal <= 0)
                {
                    return retVal;
                }

                // The native call returns a count, and the pointer addresses that many contiguous
                // 32-bit ints. For example, a return of 3 copies 12 bytes.
                int[] array = new int[retVal];
                Marshal.Copy(securityCodeArray, array, 0, retVal);
                for (int cnt = 0; cnt < retVal; cnt++)
                {
                    // Enum.ToObject does not reject values outside the enum, so unknown native
                    // codes pass through as plain numbers.
                    outSecurityList.Add((CnwidifSecurityCode)Enum.ToObject(typeof(CnwidifSecurityCode), array[cnt]));
                }

            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return retVal;
        }

        /// <summary>
        /// アクセスポイントの信号品質を取得する。
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <param name="ssidStr"></param>
        /// <param name="outSignalQualityList"></param>
        /// <returns></returns>

        int GetSignalQuality(uint ifIndex, byte[] ssidStr, out List<int> outSignalQualityList)
        {
            FullTrustTrace.TraceInfo("Start");
            outSignalQualityList = new List<int>();
            int retVal = 0;
            try
            {
                if (Initialize() == false) { return retVal; }

                IntPtr signalQualityList;
                retVal = NativeMethods.CNWIDIF_GetSignalQuality(
                  _instance, ifIndex, ssidStr, out signalQualityList);
                if (retVal <= 0)
                {
                    return retVal;
                }

                // Each entry is one signal quality value. A count of zero or less leaves the list
                // empty.
                int[] array = new int[retVal];
                Marshal.Copy(signalQualityList, array, 0, retVal);
                for (int cnt = 0; cnt < retVal; cnt++)
                {
                    outSignalQualityList.Add(array[cnt]);
                }

            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End");
            }

            return retVal;
        }

        /// <summary>
        /// アクセスポイントのパスワード
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <param name="ssidStr"></param>
        /// <param name="outPassword"></param>
        /// <returns></returns>
        CnwidifError GetPassword(uint ifIndex, byte[] ssidStr, out string outPassword)
        {
            outPassword = null;

            IntPtr p;
            CnwidifError result;

            result = NativeMethods.CNWIDIF_GetPassword(
              _instance, ifIndex, ssidStr, out p);
            if (result == CnwidifError.CnwidifError_CODE_SUCCESS)
            {
                // PtrToStringAuto reads the buffer as UTF-16 on Windows.
                outPassword = Marshal.PtrToStringAuto(p);
            }

            return result;
        }

        /// <summary>
        /// アクセスポイントのWEPパスワード
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <param name="ssidStr"></param>
        /// <param name="outPassword"></param>
        /// <param name="outKeyIndex"></param>
        /// <returns></returns>
        CnwidifError GetWepPassword(
          uint ifIndex, byte[] ssidStr, out string outPassword, out int outKeyIndex)
        {
            outPassword = null;

            IntPtr p;
            CnwidifError result;

            result = NativeMethods.CNWIDIF_GetWepPassword(
              _instance, ifIndex, ssidStr, out p, out outKeyIndex);

            if (result == CnwidifError.CnwidifError_CODE_SUCCESS)
            {
                outPassword = Marshal.PtrToStringAuto(p);
            }

            return result;
        }

        /// <summary>
        /// アクセスポイントとの接続
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <param name="ssidStr"></param>
        /// <param name="bssidStr"></param>
        /// <param name="password"></param>
        /// <param name="isTemporary"></param>
        /// <returns></returns>
        CnwidifError ConnectAp(
          uint ifIndex, byte[] ssidStr, string bssidStr, string password, bool isTemporary)
        {
            // bssidStr and password are marshalled as ANSI. With ThrowOnUnmappableChar set,
            // characters the code page cannot map throw instead of being replaced.
            return NativeMethods.CNWIDIF_ConnectAp(
              _instance, ifIndex, ssidStr, bssidStr, password, isTemporary);
        }

        /// <summary>
        /// アクセスポイント切断
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <returns></returns>
        CnwidifError DisconnectAp(uint ifIndex)
        {
            return NativeMethods.CNWIDIF_DisconnectAp(
              _instance, ifIndex);
        }

        /// <summary>
        /// IPv4リース取得
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <returns></returns>
        CnwidifError DhcpV4LeaseObtain(uint ifIndex)
        {
            return NativeMethods.CNWIDIF_DhcpV4LeaseObtain(
              _instance, ifIndex);
        }

        /// <summary>
        /// IPv4DHCP有効化
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <returns></returns>
        CnwidifError EnableDhcpV4(uint ifIndex)
        {
            return NativeMethods.CNWIDIF_EnableDhcpV4(
              _instance, ifIndex);
        }

        /// <summary>
        /// Ipv4手動設定をバックアップ
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <returns></returns>
        CnwidifError BackupIpv4ManualAddress(uint ifIndex)
        {
            return NativeMethods.CNWIDIF_BackupIpv4ManualAddress(
              _instance, ifIndex);
        }

        /// <summary>
        /// Ipv4手動設定をリストア
        /// </summary>
        /// <param name="ifIndex"></param>
        /// <returns></returns>
        CnwidifError RestoreIpv4ManualAddress(uint ifIndex)
        {
            return NativeMethods.CNWIDIF_RestoreIpv4ManualAddress(
              _instance, ifIndex);
        }

        /// <summary>
        /// 疎通確認
        /// </summary>
        /// <param name="ipAddressStr"></param>
        /// <returns></returns>
        int Ping(string ipAddressStr)
        {
            return NativeMethods.CNWIDIF_Ping(
              _instance, ipAddressStr);
        }

        /// <summary>
        /// ネットワークの場所の設定ウィザードを無効にする。
        /// </summary>
        /// <returns></returns>
        CnwidifError DisableNetworkLocationWizard()
        {
            return NativeMethods.CNWIDIF_DisableNetworkLocationWizard(
              _instance);
        }

        /// <summary>
        /// ネットワークの場所の設定ウィザードを復帰する。
        /// </summary>
        /// <returns></returns>
        CnwidifError RestoreNetworkLocationWizard()
        {
            return NativeMethods.CNWIDIF_RestoreNetworkLocationWizard(
              _instance);
        }
        #endregion
    }
}
