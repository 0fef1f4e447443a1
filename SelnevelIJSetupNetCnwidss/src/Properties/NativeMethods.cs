namespace Selnevel.IJ.Setup.Net.Cnwidss.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Native methods of cnwidss.dll. Records come and go as UTF-16 text (see CnwidssMethod); text
    /// the DLL returns is released with CNWIDSS_FreeText.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// cnwidss.dll (64-bit)
        /// </summary>
        private const string CNWIDSSDLL = @"x64\cnwidss.dll";

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidssError CNWIDSS_OptSetting(int settingFlag, uint settingInfo);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_GetInfo(string ipAddressStr, string macAddressStr, uint nicIndex, bool isIpv6, string infoName, out IntPtr text);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_SetInfo(string ipAddressStr, string macAddressStr, int currentConnectMode, string infoName, string text, uint nicIndex, bool isIpv6);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_GetApSearchInfoList(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, bool isIpv6, out IntPtr text);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_ApSearchExecuteWithParams(string ipAddressStr, string macAddressStr, string ssid, string bssid, int channel, int supportFrequencyBand, uint nicIndex, bool isIpv6);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_ConnectCLS(int nicIndex, string ssid, string bssid, bool withoutDhcpChange, out IntPtr ipAddress);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_DisConnectCLS(string clsConnectInfo, bool withoutDhcpChange);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_ExecuteCablelessSetup(int nicIndex, string ssid, string bssid, int type, string infraInfo);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDSS_EnumNicInfo(out IntPtr text);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CNWIDSS_ScanAps(uint timeout, uint pollingWaitTime);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDSS_EnumApInfo(out IntPtr text);

        /// <summary>
        /// kind: 0 every profile, 1 with the keys (administrator only: -1 otherwise), 2 without the keys.
        /// </summary>
        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int CNWIDSS_EnumProfileInfo(int kind, out IntPtr text);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern int CNWIDSS_Ping(string ipAddressStr);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwidssError CNWIDSS_SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex, bool isIpv6);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern int CNWIDSS_GetSetupVersion(string model);

        [DllImport(CNWIDSSDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWIDSS_FreeText(IntPtr text);
    }
}
