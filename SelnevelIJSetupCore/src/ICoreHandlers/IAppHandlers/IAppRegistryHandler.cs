using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers
{
    /// <summary>
    /// Reads what other apps (ESP, EIR) keep in the registry.
    /// </summary>
    public interface IAppRegistryHandler
    {
        bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value);

        bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value);
    }
}
