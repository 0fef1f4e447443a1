/*
 * Two read-only tables mapping each RegistrySubKey to a string, one named _86, one _64.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.Properties
{
    public interface ICoreDictionaries
    {
        IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_86 { get; }
        IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_64 { get; }
    }
}
