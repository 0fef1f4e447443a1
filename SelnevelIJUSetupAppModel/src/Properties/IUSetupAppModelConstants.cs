using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.Properties
{
    /// <summary>
    /// Represents a Constant property.
    /// </summary>
   public interface IUSetupAppModelConstants :
       IAppModelConstants
    {
        /// <summary>
        /// Gets the epid.
        /// </summary>
        string EIR_APPID { get; }
        /// <summary>
        /// Gets the log out path.
        /// </summary>
        string LogOutPath { get; }
        /// <summary>
        /// Gets the local state folder for other layer.
        /// </summary>
        string LocalStateFolderForOtherLayer { get; }

        /// <summary>
        /// Gets the application folder for other layer.
        /// </summary>
        string ApplicationFolderForOtherLayer { get; }
        /// <summary>
        /// Gets the us to epm file name.
        /// </summary>
        string USToEPMFileName { get; }
        /// <summary>
        /// Gets the EPM to US file name.
        /// </summary>
        string EPMToUSFileNameForOtherLayer { get; }
        /// <summary>
        /// Gets the us to cp file name.
        /// </summary>
        string USToCPFileName { get; }

        /// <summary>
        /// Gets the EPM setup result lists.
        /// </summary>
        IReadOnlyList<string> EPMasterSetupResultLists { get; }

        /// <summary>
        /// Read together with EPMasterSetupResultLists when interpreting a result returned from the
        /// EP master setup.
        /// </summary>
        IReadOnlyList<string> EPMasterSetupFailDetailLists { get; }

        /// <summary>
        /// Gets the success string to be returned to US from EP for other layer
        /// </summary>
        string EPMPARAM_SETUPRESULT_VALUE_SUCCESS_OTHERLAYER { get; }

        /// <summary>
        /// Gets the fail string to be returned to US from EP for other layer
        /// </summary>
        string EPMPARAM_SETUPRESULT_VALUE_FAIL_OTHERLAYER { get; }

        /// <summary>
        /// Gets the "setup fail" fail detail string to be returned to US from EP for other layer
        /// </summary>
        string EPMPARAM_FAILDETAIL_VALUE_SETUPFAIL_OTHERLAYER { get; }

        /// <summary>
        /// Gets the "ends by nw" string to be returned to US from EP
        /// </summary>
        string PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_NW { get; }

        /// <summary>
        /// Gets the "ends by usb" string to be returned to US from EP
        /// </summary>
        string PROTOCOL_EXEPARAM_RETURN_EPENDTYPE_USB { get; }

        /// <summary>
        /// Gets the "setup successful" string to be returned to US from EP for other layer
        /// </summary>
        string PROTOCOL_EXEPARAM_RETURN_RESULT_SUCCESS { get; }

        /// <summary>
        /// Gets the "setup failed" string to be returned to US from EP for other layer
        /// </summary>
        string PROTOCOL_EXEPARAM_RETURN_RESULT_FAIL { get; }

       /// <summary>
        /// Gets a value indicating whether this instance has package identifier for other layer.
       /// </summary>
        bool HasPackageIDForOtherLayer { get; }
        /// <summary> the EPSupportedDeviceIDList </summary>
        System.Collections.Generic.List<string> EPSupportedDeviceIDList { get; }
        /// <summary>
        /// OIPサーバ用のベースURLであったり、言語サポート限定のURLを記述する
        /// </summary>
        string BaseURL_OIP { get; }
        /// <summary>
        /// OIPEJモデルであるかどうかを判断するフィールド
        /// </summary>
        string OipManualSysParamValue { get; }
        /// <summary>
        /// OIPモデルかどうかを判断するデフォルト用のUserLocaleの値
        /// </summary>
        string UserLocaleDefault { get; }

        /// <summary>
        /// SSID prefixes of an inkjet (IJ) and a business inkjet (EP) printer in cableless setup mode.
        /// </summary>
        string ClsSsidIj { get; }

        string ClsSsidEp { get; }

        /// <summary>
        /// Device types the LAN search reports for an IJ and an EP printer.
        /// </summary>
        int DeviceTypeIj { get; }

        int DeviceTypeEp { get; }

        /// <summary>
        /// Endings of the CID (device ID) of an IJ and an EP printer on USB.
        /// </summary>
        string CidEndIj { get; }

        string CidEndEp { get; }
    }
}
