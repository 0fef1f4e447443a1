/*
 * Holds fixed API names as strings in three static sets: one for registry writes and deletes plus
 * setting the default printer, a larger one for registry, firewall, shortcut, directory, process,
 * profile and driver or port calls, and a third joining the two.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Setup.Net.SetupHelper.Properties
{
    internal class SetupHelperWrapperConstants
    {
        internal static IEnumerable<string> OutPackageApiList { get; } =
            new List<string>
            {
                "CnwwapiCreateRegKey",
                "CnwwapiSetRegMultiString",
                "CnwwapiSetRegValue",
                "CnwwapiDeleteRegKey",
                "CnwwapiSHDeleteValue",
                "CnwwapiSetDefaultPrinter"
            };

        /// <summary>
        /// Five registry names here also appear in OutPackageApiList; only CnwwapiSetDefaultPrinter
        /// is unique to that list.
        /// </summary>
        internal static IEnumerable<string> AdminApiList { get; } =
            new List<string>
            {
                "CnwwapiCreateRegKey",
                "CnwwapiIsExistsRegKey",
                "CnwwapiSetRegMultiString",
                "CnwwapiSetRegValue",
                "CnwwapiGetRegValue",
                "CnwwapiGetRegMultiString",
                "CnwwapiDeleteRegKey",
                "CnwwapiSHDeleteValue",

                "CnwwapiAddFirewallSetting",
                "CnwwapiRemoveFirewallSetting",

                "CnwwapiCreateLink",

                "CreateInternetShortcut",
                "CreateDirectory",

                "CnwwapiCreateProcess",

                "ConnectCLS",
                "DisConnectCLS",
                "EnumProfileInfo",
                "EnumProfileInfoForAdminOnly",

                "Cancel",
                "CreateInstance",
                "CreateNetworkPort",
                "DestroyInstance",
                "ExecuteAfterInstallAndCreatePort",
                "FreeLibraryCnwiimm",
                "GetPlugAndPlayType",
                "GetRebootInfo",
                "InstallDriver",
                "InstallDriverAndCheckPortType",
                "LoadLibraryCnwiimm",
                "SetModeType"
            };

        /// <summary>
        /// Static initializers run in textual order, so this must stay below both lists or Concat
        /// receives null and throws; Concat keeps duplicates, so the five shared registry names
        /// appear twice.
        /// </summary>
        internal static IEnumerable<string> AllCommApiList { get; } =
            OutPackageApiList.Concat(AdminApiList);
    }
}
