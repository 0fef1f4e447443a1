/*
 * Defines a fixed set of eight error values, each pairing a name with an integer code from 1 to 8,
 * exposed through static read-only properties. Each instance is created by the private constructor
 * during static initialization. As it is created, it registers itself in two static lookup tables,
 * one keyed by name and one keyed by code.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public sealed class CnmpuError
    {
        /// <summary>
        /// Static fields initialize in textual order, so both dictionaries must stay declared above
        /// the instance fields. If they were moved below them, the constructor would call Add on a
        /// null dictionary and type initialization would fail.
        /// </summary>
        private static readonly Dictionary<string, CnmpuError> nameDictionary = new Dictionary<string, CnmpuError>();

        private static readonly Dictionary<int, CnmpuError> codeDictionary = new Dictionary<int, CnmpuError>();

        /// <summary>
        /// Each name and each code must be unique. A duplicate makes Dictionary.Add throw
        /// ArgumentException inside the type initializer, which leaves the whole class unusable.
        /// </summary>
        private static readonly CnmpuError locked = new CnmpuError("ERROR_CNMSHARE_ALREADY_LOCKED", 1);
        private static readonly CnmpuError offline = new CnmpuError("ERROR_CNMPU_OFFLINE", 2);
        private static readonly CnmpuError bidi = new CnmpuError("ERROR_CNMPU_NEED_BIDI", 3);
        private static readonly CnmpuError installed = new CnmpuError("ERROR_CNMPU_V4_PRINTER_INSTALLED", 4);
        private static readonly CnmpuError shortage = new CnmpuError("ERROR_CNMPU_SHORTAGE_BUFFER", 5);
        private static readonly CnmpuError insufficient = new CnmpuError("ERROR_INSUFFICIENT_BUFFER", 6);
        private static readonly CnmpuError critical = new CnmpuError("ERROR_CNMPU_CRITICAL", 7);
        private static readonly CnmpuError timeout = new CnmpuError("ERROR_CNMPU_WRITE_TIMEOUT", 8);

        public static CnmpuError Locked
        {
            get
            {
                return locked;
            }
        }

        public static CnmpuError Offline
        {
            get
            {
                return offline;
            }
        }

        public static CnmpuError Bidi
        {
            get
            {
                return bidi;
            }
        }

        public static CnmpuError Installed
        {
            get
            {
                return installed;
            }
        }

        public static CnmpuError Shortage
        {
            get
            {
                return shortage;
            }
        }

        public static CnmpuError Insufficient
        {
            get
            {
                return insufficient;
            }
        }

        public static CnmpuError Critical
        {
            get
            {
                return critical;
            }
        }

        public static CnmpuError Timeout
        {
            get
            {
                return timeout;
            }
        }

        private readonly string name = string.Empty;

        private readonly int code = 0;

        /// <summary>
        /// The constructor is private, so the set of values is closed: no instance can exist beyond
        /// those created by the static fields above.
        /// </summary>
        private CnmpuError(string name, int code)
        {
            this.name = name;
            this.code = code;

            nameDictionary.Add(name, this);
            codeDictionary.Add(code, this);
        }

        public string Name
        {
            get { return this.name; }
        }

        public int Code
        {
            get { return this.code; }
        }
    }
}
