using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;

namespace Selnevel.IJ.MSetup.WPF.AppModel.ALM
{
    /// <summary>
    /// The ALM tags of the setup and their default actions: each gives the value gathered under the tag's
    /// name, or "NONE" when none was.
    /// </summary>
    public class MSetupAlmTags : AlmTagsBase
    {
        /// <summary>
        /// Each name in the tag list must be unique. The action dictionary is built with
        /// ToDictionary, which throws on a duplicate during type initialization.
        /// </summary>
        public static string SetupTime { get; } = nameof(SetupTime);

        /// <summary>
        /// The tags the setup knows.
        /// </summary>
        public static IReadOnlyList<string> AllAlmTagNameList { get; } = new[]
        {
            "Version", "DevIDName", "FontSize", "InstallDate", "OnlineWelcomeProcessing", "OnlineWelcomeProcessing2",
            "DEFAULTCOUNTRY", "ScreenSize", "TROUBLESHOOTING", "COUNTWIRELESSNIC", "COUNTWIREDNIC", "TUTOWEBLASTCALL",
            SetupTime, "OnlineProcessingCancel", "OnlineProcessingCancel2", "SerialHelp", "IPAddSearch", "IPSearchResult",
            "NicError", "ResultCableless", "ResultInfraCablelessFail", "SelectSSIDError", "SelectSSIDFormatError",
            "SSIDViewMessage", "ConnectSSID", "ConnectChannel", "EncryptScheme", "NeedProxy", "DetectionUSB",
            "WebManualConnectingUSB", "InitialSetupNotComplete", "InitialSetupNotCompleteLast", "InitialSetupNotCompleteSkip",
            "PrinterSearchResult", "PrinterSearchAfterCLS", "CountSameSSIDPCConnecting", "OnlineProcessingDLSize",
            "OnlineProcessingDLTime", "UnSupportDeviceID", "SmartGSResult", "SmartGSConnectionErrorCount", "SelectedLangID",
            "SelectedResidenceID", "FirstHitCLSDevID", "CLSSignal", "WifiTutorialSearchResult", "WiredTutorialSearchResult",
            "WifiTutorialSearchSec", "WiredTutorialSearchSec", "WirelessNicConnection", "WiredNicConnection", "AutoROMUpdate",
            "CablelessSuccessSearchIP", "ResultInductionCableless1", "ResultInductionCableless2", "ExeAccountType",
            "CLSFailSelect", "TroubleShootingBase", "Step3DLRetryCount", "USBConnectInfraGuide", "CLSFailManualGuide",
            "WirelessNicState", "APPosessionCheck", "CLSSelectSsidEncrypt", "DriverInstallNw", "DriverInstallNwCount",
            "DriverInstallUSB", "DriverInstallFriendly", "DriverInstallErrorAPI", "DriverInstallErrorLog", "SignalSsidByPrinter",
            "SignalSsidByPC", "SSIDSelectViewSameAP", "CLSAPSearchByPrinter", "CLSGetPasswordFromProfile",
            "UnSupportDeviceDetect", "InterfaceSelect", "Step2DLRetryCount", "ConnectionSuccess",
        };

        /// <summary>
        /// Each tag's default action.
        /// </summary>
        public static IReadOnlyDictionary<string, Func<string>> AlmTagActionDictionary { get; } =
            AllAlmTagNameList.ToDictionary(tag => tag, tag => (Func<string>)(() => ExtractAlmUsageInfoValueStr(tag, "NONE")));
    }

    /// <summary>
    /// A value gathered for one of the setup's ALM tags.
    /// </summary>
    public class MSetupAlmUsageInfo : AlmUsageInfoBase
    {
        /// <summary>
        /// The base is given the tag list that IsAlmTagName checks against.
        /// </summary>
        public MSetupAlmUsageInfo(string almTagName)
            : base(almTagName, null, MSetupAlmTags.AllAlmTagNameList)
        {
            // An unknown tag throws here, while CreateAndUpdate checks first and drops it
            // silently.
            if (!IsAlmTagName())
            {
                throw new ArgumentException($"{almTagName} is not an ALM tag", nameof(almTagName));
            }
        }

        /// <summary>
        /// Gathers the value for the tag; an unknown tag is ignored.
        /// </summary>
        public static void CreateAndUpdate(string almTagName, object almValue)
        {
            // Default string equality is used, so the match is case-sensitive: "defaultcountry" is
            // ignored.
            if (MSetupAlmTags.AllAlmTagNameList.Contains(almTagName))
            {
                // A new info object is made for every value.
                new MSetupAlmUsageInfo(almTagName).UpdateByValue(almValue);
            }
        }
    }
}
