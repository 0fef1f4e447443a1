using System;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Octets information.
    /// </summary>
    public interface ICnwidcsSnmpOctets
    {
        /// <summary>
        /// Length of character string.
        /// </summary>
        uint Len { get; }

        /// <summary>
        /// Character string.
        /// </summary>
        nint Ptr { get; }
    }
}
