using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Net.SetupHelper.Properties
{
    /// <summary>
    /// Class SetupHelperWrapperDictionaries.
    /// </summary>
    internal class SetupHelperWrapperDictionaries
    {
        /// <summary>
        /// Outパッケージで利用可能なAPIのDictionary（通信限界時間）
        /// </summary>
        internal static IReadOnlyDictionary<string, int> OutPackageApiDictionary { get; } = new Dictionary<string, int> {
            { "CnwwapiCreateRegKey", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSetRegMultiString", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSetRegValue", CoreConstants.TimeoutForReadStream },
            { "CnwwapiDeleteRegKey", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSHDeleteValue", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSetDefaultPrinter", CoreConstants.TimeoutForReadStream },
        };

        /// <summary>
        /// Management者権限が必要なAPIのDictionary（通信限界時間）
        /// </summary>
        internal static IReadOnlyDictionary<string, int> AdminApiDictionary { get; } = new Dictionary<string, int> {
            { "CnwwapiCreateRegKey", CoreConstants.TimeoutForReadStream },
            { "CnwwapiIsExistsRegKey", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSetRegMultiString", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSetRegValue", CoreConstants.TimeoutForReadStream },
            { "CnwwapiGetRegValue", CoreConstants.TimeoutForReadStream },
            { "CnwwapiGetRegMultiString", CoreConstants.TimeoutForReadStream },
            { "CnwwapiDeleteRegKey", CoreConstants.TimeoutForReadStream },
            { "CnwwapiSHDeleteValue", CoreConstants.TimeoutForReadStream },
            { "CnwwapiAddFirewallSetting", CoreConstants.TimeoutForReadStream },
            { "CnwwapiRemoveFirewallSetting", CoreConstants.TimeoutForReadStream },
            { "CnwwapiCreateLink", CoreConstants.TimeoutForReadStream },
            { "CreateInternetShortcut", CoreConstants.TimeoutForReadStream },
            { "CreateDirectory", CoreConstants.TimeoutForReadStream },
            { "CnwwapiCreateProcess", CoreConstants.TimeoutForReadStream },
            { "CnwwapiCreateProcessForLongTime", CoreConstants.TimeoutInfiniteForReadStream },
            { "CnwwapiIsDeniedLocationServiceForOtherProcess", CoreConstants.TimeoutForReadStream },
            { "ConnectCLS", CoreConstants.TimeoutForReadStream },
            { "DisConnectCLS", CoreConstants.TimeoutForReadStream },
            { "EnumProfileInfo", CoreConstants.TimeoutForReadStream },
            { "EnumProfileInfoForAdminOnly", CoreConstants.TimeoutForReadStream },
            { "Cancel", CoreConstants.TimeoutForReadStream },
            { "CreateInstance", CoreConstants.TimeoutForReadStream },
            { "CreateNetworkPort", CoreConstants.TimeoutForReadStream },
            { "DestroyInstance", CoreConstants.TimeoutForReadStream },
            { "ExecuteAfterInstallAndCreatePort", CoreConstants.TimeoutForReadStream },
            { "FreeLibraryCnwiimm", CoreConstants.TimeoutForReadStream },
            { "GetPlugAndPlayType", CoreConstants.TimeoutForReadStream },
            { "GetRebootInfo", CoreConstants.TimeoutForReadStream },
            { "InstallDriver", CoreConstants.TimeoutForReadStream },
            { "InstallDriverAndCheckPortType", CoreConstants.TimeoutForReadStream },
            { "LoadLibraryCnwiimm", CoreConstants.TimeoutForReadStream },
            { "SetModeType", CoreConstants.TimeoutForReadStream },
        };
    }
}
