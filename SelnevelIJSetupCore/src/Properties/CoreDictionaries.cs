using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Tables shared by the core layer.
    /// </summary>
    public static class CoreDictionaries
    {
        /// <summary>
        /// User defined table provider
        /// </summary>
        public static ICoreDictionaries Dictionaries { get; set; }

        /// <summary>
        /// The key of each tag in a printer's device ID string (IEEE 1284), e.g. "MDL:" in "MFG:Vendor;MDL:X1;".
        /// </summary>
        public static IReadOnlyDictionary<DeviceIDTagType, string> DeviceIDTagDictionary { get; } = new Dictionary<DeviceIDTagType, string>
        {
            { DeviceIDTagType.MDL, "MDL:" },
            { DeviceIDTagType.SER, "SER:" },
            { DeviceIDTagType.SOJ, "SOJ:" },
            { DeviceIDTagType.PDR, "PDR:" },
            { DeviceIDTagType.CID, "CID:" },
        };

        /// <summary>
        /// The app's registry key of the given kind, in the table of this system's bitness; null when there is none.
        /// </summary>
        public static string GetRegistrySubKey(RegistrySubKey subKey)
        {
            var dictionary = Environment.Is64BitOperatingSystem ? Dictionaries?.RegistrySubKeyDictionary_64 : Dictionaries?.RegistrySubKeyDictionary_86;
            return dictionary != null && dictionary.TryGetValue(subKey, out var key) ? key : null;
        }
    }
}
