namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Records exchanged with cnwidss.dll. The DLL gives and takes them as UTF-16 text: one
    /// "Name=value" line a field, records separated by an empty line; byte arrays are written
    /// "hex:0A1B..." (other text stands for its UTF-8 bytes), booleans 1/0.
    /// </summary>
    internal static class CnwidssMethod
    {
        /// <summary>
        /// Profile record (EnumProfileInfo*).
        /// </summary>
        public struct TagSetupProfileInfo
        {
            public int HostNicIndex;
            public string ProfileName;
            public byte[] Dot11Ssid;
            public int Dot11Authentication;
            public int Dot11Encryption;
            public byte[] Dot11Key;
            public string Dot11EncryptKey;
            public bool IsPassPhrase;
            public int Dot11KeySize;
            public int Dot11WepKeyPid;
        }

        /// <summary>
        /// Dot11 support record (GetInfo).
        /// </summary>
        public struct TagSetupDot11SupportInfo
        {
            public byte[] Dot11SupportInfoValidOctet;
            public byte[] Dot11SupportInfoData;
        }

        /// <summary>
        /// Reserved SSID record (GetInfo).
        /// </summary>
        public struct TagSetupInfraReservedSsidInfo
        {
            public byte[] Dot11InfraReservedSsid;
            public int Dot11InfraReservedAuthentication;
        }

        /// <summary>
        /// Infrastructure mode with reserved SSID record (GetInfo).
        /// </summary>
        public struct TagSetupInfraModeWithReservedInfo
        {
            public string Dot11InfraReservedWpaPasskey;
            public string Dot11InfraReservedWpaPasskey255;
            public int DhcpState;
            public string Ipv4ManualAddressStr;
            public string Ipv4ManualNetMaskAddressStr;
            public string Ipv4ManualRouterAddressStr;
            public int Ipv6State;
            public int Ipv6Dhcp6State;
            public int Ipv6StatelessState;
            public int Ipv6ManualState;
            public string Ipv6ManualAddress;
            public int Ipv6ManualPrefixlen;
            public string Ipv6ManualRouterAddress;
            public int Ipv6ManualRouterPrefixlen;
            public int Dot11Mode;
        }

        /// <summary>
        /// Splits the DLL's text into records of fields.
        /// </summary>
        public static List<Dictionary<string, string>> ParseRecords(string text)
        {
            var records = new List<Dictionary<string, string>>();
            // Carriage returns are dropped first so CRLF text splits the same as LF. Leading,
            // trailing or repeated blank lines give no empty records, and null text gives an empty
            // list.
            foreach (var block in (text ?? string.Empty).Replace("\r", string.Empty).Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Field names match regardless of case, so "dot11mode" fills Dot11Mode.
                var record = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var line in block.Split('\n'))
                {
                    var eq = line.IndexOf('=');
                    // Lines with no '=' or starting with '=' are skipped. The value is everything
                    // after the first '=', so "Key=a=b" gives Key the value "a=b".
                    if (eq > 0)
                    {
                        // A name repeated within one block keeps its last value.
                        record[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                }

                // A block with no usable line still adds an empty record.
                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// Sets the fields and properties of target (a class, or a boxed struct) that the record names.
        /// </summary>
        public static T Fill<T>(T target, Dictionary<string, string> record)
        {
            // Boxed once so SetValue on a struct changes this box and not a throwaway copy; for a
            // struct the filled values come back only through the return value.
            object boxed = target;
            // Members the record does not name keep their value, and read-only properties are
            // skipped. A malformed value throws from FromText and nothing is returned.
            foreach (var member in typeof(T).GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!record.TryGetValue(member.Name, out var text))
                {
                    continue;
                }

                if (member is FieldInfo field)
                {
                    field.SetValue(boxed, FromText(text, field.FieldType));
                }
                else if (member is PropertyInfo property && property.CanWrite)
                {
                    property.SetValue(boxed, FromText(text, property.PropertyType));
                }
            }

            return (T)boxed;
        }

        /// <summary>
        /// Writes the readable properties of the given interface of info as one record.
        /// </summary>
        public static string ToText(object info, Type interfaceType)
        {
            // Null info gives null, not an empty record.
            if (info == null)
            {
                return null;
            }

            var text = new StringBuilder();
            // Covers the interface and every interface it inherits.
            foreach (var property in new[] { interfaceType }.Concat(interfaceType.GetInterfaces()).SelectMany(t => t.GetProperties()))
            {
                var value = property.GetValue(info);
                // Bytes are written as upper-case hex, so {0x0A, 0x1B} gives "hex:0A1B". A null
                // value goes through Convert.ToString and leaves nothing after '='.
                var str = value is byte[] bytes ? "hex:" + BitConverter.ToString(bytes).Replace("-", string.Empty)
                    : value is bool flag ? (flag ? "1" : "0")
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                // Each line ends in '\n' with no blank line after the last one, so the caller adds
                // the separator between records.
                text.Append(property.Name).Append('=').Append(str).Append('\n');
            }

            return text.ToString();
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }

            if (type == typeof(bool))
            {
                // Only "1" or "true" in any case reads as true; anything else, empty included, is
                // false.
                return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            }

            if (type == typeof(byte[]))
            {
                if (!text.StartsWith("hex:", StringComparison.Ordinal))
                {
                    return Encoding.UTF8.GetBytes(text);
                }

                var hex = text.Substring(4);
                // Two digits make a byte. An odd last digit is dropped ("hex:ABC" gives {0xAB}),
                // and a non-hex digit throws FormatException.
                return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
            }

            long number;
            // A value that does not parse as a signed integer leaves number at 0. A leading sign
            // and surrounding whitespace are allowed.
            long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
            // Narrowed to the member's type; a number outside that type's range throws
            // OverflowException.
            return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
        }
    }
}
