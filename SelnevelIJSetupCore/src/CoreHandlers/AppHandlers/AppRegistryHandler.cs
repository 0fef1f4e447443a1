using System;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers
{
    /// <summary>
    /// Reads what ESP and EIR keep in the registry: the values under the app's own key (ESP or EIR) below the
    /// installed-apps key (RegistrySubKey.INSTALL_APP of the app's CoreDictionaries, in the 64-bit table on a
    /// 64-bit system) in HKLM.
    /// </summary>
    public class AppRegistryHandler : IAppRegistryHandler
    {
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        public AppRegistryHandler(ICnwwapiWrapper cnwwapiWrapper)
        {
            this.cnwwapiWrapper = cnwwapiWrapper;
        }

        public bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value)
        {
            return GetValue(readRegistryEntry, entry, out value);
        }

        public bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value)
        {
            return GetValue(readRegistryEntry, entry, out value);
        }

        private bool GetValue<T>(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out T value) where T : IComparable
        {
            value = default(T);
            var appsKey = CoreDictionaries.GetRegistrySubKey(RegistrySubKey.INSTALL_APP);
            if (cnwwapiWrapper == null || appsKey == null)
            {
                return false;
            }

            var appKey = readRegistryEntry == ReadOnlyRegistrySubKey.READREG_ESP ? "ESP" : "EIR";
            return cnwwapiWrapper.CnwwapiGetRegValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, $@"{appsKey}\{appKey}", entry, out value);
        }
    }
}
