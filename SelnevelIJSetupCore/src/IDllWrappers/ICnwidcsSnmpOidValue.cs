namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// OID information.
    /// </summary>
    public interface ICnwidcsSnmpOidValue
    {
        /// <summary>
        /// OID
        /// </summary>
        string OidStr { get; }

        /// <summary>
        /// Syntax.(BER Format).
        /// </summary>
        byte Syntax { get; }

        /// <summary>
        /// Value(If value is 0, value is null).
        /// </summary>
        ICnwidcsSnmpOctets Value { get; }
    }
}
