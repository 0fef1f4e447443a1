using System.Collections.Generic;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// A fixed set of pu2 result values, each with a name and the integer code the native library
    /// returns. FromInt maps a returned code to its instance; a code outside the set counts as Fatal.
    /// </summary>
    public sealed class Cnmpu2Error
    {
        private static readonly Dictionary<int, Cnmpu2Error> codeDictionary = new Dictionary<int, Cnmpu2Error>();

        private static readonly Cnmpu2Error success = new Cnmpu2Error("CNMPU2_ERROR_SUCCESS", 0);
        private static readonly Cnmpu2Error fatal = new Cnmpu2Error("CNMPU2_ERROR_FATAL", -1);
        private static readonly Cnmpu2Error noContent = new Cnmpu2Error("CNMPU2_ERROR_NO_CONTENT", -2);

        public static Cnmpu2Error Success => success;

        public static Cnmpu2Error Fatal => fatal;

        /// <summary>
        /// Nothing has arrived yet; the read is to be tried again.
        /// </summary>
        public static Cnmpu2Error NoContent => noContent;

        private Cnmpu2Error(string name, int code)
        {
            Name = name;
            Code = code;
            codeDictionary.Add(code, this);
        }

        public string Name { get; }

        public int Code { get; }

        public static Cnmpu2Error FromInt(int code)
        {
            return codeDictionary.TryGetValue(code, out Cnmpu2Error error) ? error : fatal;
        }

        public static bool operator ==(Cnmpu2Error left, Cnmpu2Error right) => left?.Code == right?.Code;

        public static bool operator !=(Cnmpu2Error left, Cnmpu2Error right) => !(left == right);

        public override bool Equals(object obj) => obj is Cnmpu2Error other && other.Code == Code;

        public override int GetHashCode() => Code;

        public override string ToString() => Name;
    }
}
