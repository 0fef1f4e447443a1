namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of cnmpu2.dll. NoContent means nothing has arrived yet; TimeoutError is also
    /// what Pu2Read reports when NoContent lasts past its timeout.
    /// </summary>
    public enum Cnmpu2Error
    {
        Ok = 0,
        Fatal = -1,
        NoContent = -2,
        TimeoutError = -3,
    }

    /// <summary>
    /// Interface of a cnmpu2.dll connection (the codes of Cnmpu2InterfaceType in SelnevelIJSmartConnectFullTrustLibrary).
    /// </summary>
    public enum Cnmpu2IfType
    {
        Unknown = -1,
        Http = 1,
        Port9100 = 2,
        HttpSsl = 3,
    }

    /// <summary>
    /// Boolean of cnmpu2.dll (a 32-bit int).
    /// </summary>
    public enum Cnmpu2Bool
    {
        False = 0,
        True = 1,
    }

    /// <summary>
    /// Result codes of cnmpu3.dll, numbered as those of cnmpu2.dll.
    /// </summary>
    public enum Cnmpu3Error
    {
        Cnmpu3ErrorSuccess = 0,
        Cnmpu3ErrorFatal = -1,
        Cnmpu3ErrorNoContent = -2,
        Cnmpu3ErrorTimeout = -3,
    }
}
