/*
 * Defines two closed sets of named constants for the cnmpu2 library: interface types with integer
 * codes, and command URL paths. Each class has only a private constructor, so its only instances
 * are the ones its static constructor creates. Each instance adds itself to the class's name
 * dictionary under its constant name. That dictionary must be created before the first instance,
 * and a repeated name would make Dictionary.Add throw during type initialisation. Each value is
 * reachable through two static properties, such as Http and Http1, that return the same field.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Chmp.Open uses only Http, passing its Code of 1 to pu2SetIF. Unknown carries -1.
    /// </summary>
    public sealed class Cnmpu2InterfaceType
    {
        private static readonly Cnmpu2InterfaceType _http;
        private static readonly Cnmpu2InterfaceType _port9100;
        private static readonly Cnmpu2InterfaceType _httpSsl;
        private static readonly Cnmpu2InterfaceType _unknown;
        private static readonly Dictionary<string, Cnmpu2InterfaceType> _nameDictionary;
        public static Cnmpu2InterfaceType Http
        {
            get { return Http1; }
        }
        public static Cnmpu2InterfaceType Port9100
        {
            get { return Port91001; }
        }
        public static Cnmpu2InterfaceType HttpSsl
        {
            get { return HttpSsl1; }
        }
        public static Cnmpu2InterfaceType Unknown
        {
            get { return Unknown1; }
        }

        /// <summary>
        /// Runs once before the type is first used, registering the four instances under keys such
        /// as "CNMPU2_IFTYPE_HTTP".
        /// </summary>
        static Cnmpu2InterfaceType()
        {
            _nameDictionary = new Dictionary<string, Cnmpu2InterfaceType>();

            _http = new Cnmpu2InterfaceType("CNMPU2_IFTYPE_HTTP", 1);
            _port9100 = new Cnmpu2InterfaceType("CNMPU2_IFTYPE_PORT9100", 2);
            _httpSsl = new Cnmpu2InterfaceType("CNMPU2_IFTYPE_HTTP_SSL", 3);
            _unknown = new Cnmpu2InterfaceType("CNMPU2_IFTYPE_UNKNOWN", -1);
        }
        private readonly string _name = string.Empty;
        private readonly int _code = 0;

        private Cnmpu2InterfaceType(string name, int code)
        {
            _name = name;
            _code = code;
            _nameDictionary.Add(name, this);
        }
        /// <summary>
        /// Name and Name1, like Code and Code1, return the same field.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        public int Code
        {
            get { return _code; }
        }

        public static Cnmpu2InterfaceType Http1 => _http;

        public static Cnmpu2InterfaceType Port91001 => _port9100;

        public static Cnmpu2InterfaceType HttpSsl1 => _httpSsl;

        public static Cnmpu2InterfaceType Unknown1 => _unknown;

        /// <summary>
        /// The shared dictionary itself is returned, so callers can add or remove entries in the
        /// registry.
        /// </summary>
        public static Dictionary<string, Cnmpu2InterfaceType> NameDictionary => _nameDictionary;

        public string Name1 => _name;

        public int Code1 => _code;
    }

    /// <summary>
    /// Maps each constant name to a path string. The paths differ only in their command and port
    /// segments; for example, Scan is command2/port3 and Master is command1/port1.
    /// </summary>
    public sealed class Cnmpu2Url
    {
        private static readonly Cnmpu2Url _master;
        private static readonly Cnmpu2Url _control;
        private static readonly Cnmpu2Url _resource;
        private static readonly Cnmpu2Url _scan;
        private static readonly Cnmpu2Url _print;
        private static readonly Cnmpu2Url _event_;
        private static readonly Cnmpu2Url _controlFax;
        private static readonly Dictionary<string, Cnmpu2Url> _nameDictionary;
        public static Cnmpu2Url Master
        {
            get { return Master1; }
        }
        public static Cnmpu2Url Control
        {
            get { return Control1; }
        }
        public static Cnmpu2Url Resource
        {
            get { return Resource1; }
        }
        public static Cnmpu2Url Scan
        {
            get { return Scan1; }
        }
        public static Cnmpu2Url Print
        {
            get { return Print1; }
        }
        public static Cnmpu2Url Event
        {
            get { return Event_; }
        }
        public static Cnmpu2Url ControlFax
        {
            get { return ControlFax1; }
        }

        /// <summary>
        /// Creates seven instances, one per static field, and each one registers itself by name in
        /// the same dictionary.
        /// </summary>
        static Cnmpu2Url()
        {
            _nameDictionary = new Dictionary<string, Cnmpu2Url>();

            _master = new Cnmpu2Url("CNMPU2_URL_MASTER", "/selnevel/ij/command1/port1");
            _control = new Cnmpu2Url("CNMPU2_URL_CONTROL", "/selnevel/ij/command2/port1");
            _resource = new Cnmpu2Url("CNMPU2_URL_RESOURCE", "/selnevel/ij/command2/port2");
            _scan = new Cnmpu2Url("CNMPU2_URL_SCAN", "/selnevel/ij/command2/port3");
            _print = new Cnmpu2Url("CNMPU2_URL_PRINT", "/selnevel/ij/command2/port4");
            _event_ = new Cnmpu2Url("CNMPU2_URL_EVENT", "/selnevel/ij/command1/port2");
            _controlFax = new Cnmpu2Url("CNMPU2_URL_CONTROL_FAX", "/selnevel/ij/command2/port5");
        }
        private readonly string _name = string.Empty;
        private readonly string _url = string.Empty;

        private Cnmpu2Url(string name, string url)
        {
            _name = name;
            _url = url;
            _nameDictionary.Add(name, this);
        }
        public string Name
        {
            get { return _name; }
        }
        public string Url
        {
            get { return _url; }
        }

        public static Cnmpu2Url Master1 => _master;

        public static Cnmpu2Url Control1 => _control;

        public static Cnmpu2Url Resource1 => _resource;

        public static Cnmpu2Url Scan1 => _scan;

        public static Cnmpu2Url Print1 => _print;

        public static Cnmpu2Url Event_ => _event_;

        public static Cnmpu2Url ControlFax1 => _controlFax;

        public static Dictionary<string, Cnmpu2Url> NameDictionary => _nameDictionary;

        public string Name1 => _name;

        public string Url1 => _url;
    }
}
