/*
 * Models a printer found as a wireless access point whose SSID follows a CLS naming pattern.
 * CreatePrinter parses the SSID through IsClsPrinterSsid. Only on a match does the constructor
 * copy the access point's radio and profile details and take the device ID and serial suffix from
 * the parsed SSID. Comparison with other printers goes through PrinterBase.IsSamePrinter, and
 * between two CLS printers it uses only Last5ofSerial.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class ClsPrinter : PrinterBase, IClsPrinter, IAccessPoint
    {

        /// <summary>
        /// CLS当前输入的密码
        /// </summary>
        public string EnteredPassword { get; set; } = string.Empty;

        /// <summary>
        /// Protected, so within this class only CreatePrinter builds instances, and it does so
        /// after the SSID has parsed.
        /// </summary>
        protected ClsPrinter(IAccessPoint ap, string deviceID, string last5ofSerial) : base(deviceID)
        {
            Last5ofSerial = last5ofSerial;
            MacAddress = ap.MacAddress;
            Ssid = ap.Ssid;
            // A null ConnectNic yields null on the left, which compares false against the
            // non-empty SSID that CreatePrinter requires.
            IsConnected = ap.ConnectNic?.ConnectSsid == Ssid;
            Authentication = ap.Authentication;
            Encryption = ap.Encryption;
            SignalLevel = ap.SignalLevel;
            Channel = ap.Channel;
            Rssi = ap.Rssi;
            Frequency = ap.Frequency;
            ExistProfile = ap.ExistProfile;
            Profile = ap.Profile;
            ConnectNic = ap.ConnectNic;
        }

        /// <summary>
        /// CLS网络的IP地址信息
        /// </summary>
        public string IPv4AddressStr { get; set; }

        public string MacAddress { get; }

        public string Ssid { get; }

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
        public override bool IsSamePrinter(IPrinter printer)
        {
            return IsSamePrinter<IClsPrinter>(printer);
        }

        public override string ToString()
        {
            return $"{DeviceID}:{Last5ofSerial}:{MacAddress}";
        }

        /// <summary>
        /// Returns null for a null access point, a null or empty SSID, or an SSID that does not
        /// parse, so callers must check for null.
        /// </summary>
        internal static ClsPrinter CreatePrinter(IAccessPoint ap)
        {
            if (IsClsPrinterSsid(ap?.Ssid, out var deviceID, out var last5ofSerial))
            {
                return new ClsPrinter(ap, deviceID, last5ofSerial);
            }
            return null;
        }

        /// <summary>
        /// Used when the other printer is also a CLS printer; device IDs have already matched by
        /// prefix, so only the serial suffix is compared.
        /// </summary>
        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            return Last5ofSerial == printer.Last5ofSerial;
        }

        /// <summary>
        /// 判断提供的无线网SSID是否为CLS Printer.
        /// </summary>
        /// <param name="ssid">SSID</param>
        /// <param name="deviceID">从SSID中解析出的设备ID</param>
        /// <param name="last5ofSerial">从SSID中解析出的序列号后5位</param>
        private static bool IsClsPrinterSsid(string ssid, out string deviceID, out string last5ofSerial)
        {
            deviceID = string.Empty;
            last5ofSerial = string.Empty;
            if (string.IsNullOrEmpty(ssid)) { return false; }
            // The first prefix in ClsSsid that the SSID starts with decides the outcome; later
            // prefixes are never tried, even if parsing then fails.
            foreach (var clsSsid in CoreConstants.ClsSsid)
            {
                if (ssid.StartsWith(clsSsid))
                {
                    CrossModelHandler.TraceLog($"CLS SSID Contains {clsSsid}");

                    // Replace removes every occurrence of the prefix, not only the leading one,
                    // before the rest is split on ClsSsidDelimiter.
                    var splitSsid = ssid?.Replace(clsSsid, string.Empty)?.Split(CoreConstants.ClsSsidDelimiter);
                    // Fewer than two pieces leaves no device ID part, so the SSID is rejected.
                    if (splitSsid?.Length < 2) { return false; }

                    last5ofSerial = splitSsid?.ElementAtOrDefault(0);
                    deviceID = splitSsid?.ElementAtOrDefault(1);
                    // Pieces after the second belong to the device ID, which may itself contain
                    // the delimiter. If the delimiter were '_', the remainder "AB123_MODEL_X"
                    // would give serial "AB123" and device ID "MODEL_X".
                    var i = 2;
                    while (i < splitSsid?.Length)
                    {
                        // Only the first delimiter character is used to rejoin the pieces, so with
                        // several delimiter characters the rebuilt ID can differ from the SSID
                        // text.
                        deviceID += CoreConstants.ClsSsidDelimiter.ElementAtOrDefault(0).ToString();
                        deviceID += splitSsid?.ElementAtOrDefault(i);
                        i++;
                    }
                    // An empty serial or device piece, such as one produced by two delimiters in a
                    // row, rejects the SSID.
                    if (string.IsNullOrEmpty(last5ofSerial) || string.IsNullOrEmpty(deviceID)) { return false; }

                    // The setup marker in the serial position clears Last5ofSerial, yet the method
                    // still returns true.
                    if (last5ofSerial == CoreConstants.ClsSerialSetup)
                    {
                        //"A" is to generate a new profile for CLS repair wizard.
                        last5ofSerial = string.Empty;
                    }
                    // 如果长度超过5，截取后面的5位
                    if (last5ofSerial?.Length > 5)
                    {
                        // For example, a seven-character serial "ABCDEFG" becomes "CDEFG"; pieces
                        // of five or fewer characters are kept whole.
                        last5ofSerial = last5ofSerial?.Substring(last5ofSerial.Length - 5) ?? string.Empty;
                    }
                    return true;
                }
            }
            // No known CLS prefix matched.
            return false;
        }

    }
}
