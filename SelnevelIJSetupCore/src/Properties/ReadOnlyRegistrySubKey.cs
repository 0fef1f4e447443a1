/*
 * Subkeys READREG_ESP and READREG_EIR, kept apart from the RegistrySubKey enum.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum ReadOnlyRegistrySubKey
    {
        READREG_ESP,
        READREG_EIR,
    }
}
