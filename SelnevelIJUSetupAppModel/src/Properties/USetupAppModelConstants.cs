/*
 * Exposes the USetup app-model layer's settings as static properties that forward to one injected
 * IUSetupAppModelConstants instance. Each property is expression-bodied, so it reads Constants on
 * every access. Assigning or replacing Constants therefore changes all later reads, and before
 * assignment each property returns its own fallback. One property reads the core layer's constants
 * object instead, so it depends on that object being assigned separately.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.USetup.AppModel.Properties
{
    /// <summary>
    /// Holds the constants of the USetup app-model layer, assigned once at startup; each falls back to an
    /// empty value while none is assigned.
    /// </summary>
    public static class USetupAppModelConstants
    {
        /// <summary>
        /// Null until set. No property caches a value, so any read made before assignment gets the
        /// fallbacks below.
        /// </summary>
        public static IUSetupAppModelConstants Constants { get; set; }

        public static string ApplicationFolder => Constants?.ApplicationFolderForOtherLayer ?? string.Empty;

        public static string LocalStateFolder => Constants?.LocalStateFolderForOtherLayer ?? string.Empty;

        public static bool HasPackageID => Constants?.HasPackageIDForOtherLayer ?? false;

        /// <summary>
        /// The file-name fallbacks are literal names rather than empty strings, so a file name is
        /// available even while Constants is unset.
        /// </summary>
        public static string USToCPFileName => Constants?.USToCPFileName ?? "UStoCP.json";

        public static string USToEPMFileName => Constants?.USToEPMFileName ?? "UStoEPM.json";

        public static string EPMToUSFileName => Constants?.EPMToUSFileNameForOtherLayer ?? "EPMtoUS.json";

        /// <summary>
        /// While Constants is null, each read builds a new empty list, so items added to the
        /// returned list are lost. Once Constants is set, the list object comes from the assigned
        /// instance.
        /// </summary>
        public static List<string> EPSupportedDevIDList => Constants?.EPSupportedDeviceIDList ?? new List<string>();

        public static IReadOnlyList<string> EPMasterSetupResultLists => Constants?.EPMasterSetupResultLists ?? new List<string>();

        public static IReadOnlyList<string> EPMasterSetupFailDetailLists => Constants?.EPMasterSetupFailDetailLists ?? new List<string>();

        public static string EPMPARAM_SETUPRESULT_VALUE_SUCCESS => Constants?.EPMPARAM_SETUPRESULT_VALUE_SUCCESS_OTHERLAYER ?? "SUCCESS";

        public static string EPMPARAM_SETUPRESULT_VALUE_FAIL => Constants?.EPMPARAM_SETUPRESULT_VALUE_FAIL_OTHERLAYER ?? "FAIL";

        public static string EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL => Constants?.EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL_OTHERLAYER ?? "SETUPFAIL";

        public static string PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_NW => Constants?.PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_NW ?? string.Empty;

        public static string PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_USB => Constants?.PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_USB ?? string.Empty;

        public static string PROTOCOL_EXEPARAM_RETURN_RESULT_SUCCESS => Constants?.PROTOCOL_EXEPARAM_RETURN_RESULT_SUCCESS ?? "SUCCESS";

        public static string PROTOCOL_EXEPARAM_RETURN_RESULT_FAIL => Constants?.PROTOCOL_EXEPARAM_RETURN_RESULT_FAIL ?? "FAIL";

        public static string BaseURL_OIP => Constants?.BaseURL_OIP ?? string.Empty;

        public static string OipManualSysParamValue => Constants?.OipManualSysParamValue ?? string.Empty;

        public static string UserLocaleDefault => Constants?.UserLocaleDefault ?? string.Empty;

        public static string BaseURL_RD2 => Constants?.BaseURL_RD2 ?? string.Empty;

        /// <summary>
        /// Defaults to "&amp;", so joining "a=1" and "b=2" with this separator gives "a=1&amp;b=2".
        /// </summary>
        public static string ParamSep => Constants?.ParamSep ?? "&";

        public static string ContentsVer => Constants?.ContentsVer ?? string.Empty;

        public static string LangDefault => Constants?.LangDefault ?? string.Empty;

        public static string DeviceDefault => Constants?.DeviceDefault ?? string.Empty;

        public static string REG_SERIAL_DEFAULT => Constants?.REG_SERIAL_DEFAULT ?? string.Empty;

        /// <summary>
        /// Reads CoreConstants.Constants, not Constants, so it stays empty until the core layer's
        /// constants are assigned, whatever is assigned here.
        /// </summary>
        public static string EPMasterSetupAppID => CoreConstants.Constants?.EPMasterSetupAppIDForOtherLayer ?? string.Empty;

        public static string ClsSsidIj => Constants?.ClsSsidIj ?? string.Empty;

        public static string ClsSsidEp => Constants?.ClsSsidEp ?? string.Empty;

        /// <summary>
        /// Falls back to 0, as does DeviceTypeEp, so while Constants is unset the two device types
        /// compare equal.
        /// </summary>
        public static int DeviceTypeIj => Constants?.DeviceTypeIj ?? 0;

        public static int DeviceTypeEp => Constants?.DeviceTypeEp ?? 0;

        public static string CidEndIj => Constants?.CidEndIj ?? string.Empty;

        public static string CidEndEp => Constants?.CidEndEp ?? string.Empty;
    }
}
