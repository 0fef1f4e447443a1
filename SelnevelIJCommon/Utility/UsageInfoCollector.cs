using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Reads the usage values gathered in the run for the analytics, and keeps the analytics' parameter keys.
    /// </summary>
    public static class UsageInfoCollector
    {
        private static readonly Dictionary<string, HashSet<string>> keys = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// Category of the GA event parameter keys.
        /// </summary>
        public static string UsageInfoCategoryGaparam { get; } = "Gaparam";

        /// <summary>
        /// Registers a key of the category and gives the name it stands for: the part after its prefix
        /// ("EventParam_printer_name" gives "printer_name"). A key registered twice in a category is an error.
        /// </summary>
        public static string EnsureUsageInfoKey(string category, string key)
        {
            lock (keys)
            {
                if (!keys.TryGetValue(category, out var categoryKeys))
                {
                    categoryKeys = new HashSet<string>();
                    keys.Add(category, categoryKeys);
                }

                if (!categoryKeys.Add(key))
                {
                    throw new ArgumentException($"{key} is already a key of {category}", nameof(key));
                }
            }

            return key.Substring(key.IndexOf('_') + 1);
        }

        /// <summary>
        /// The value gathered under the name, or null.
        /// </summary>
        public static object ExtractUsageInfoValue(string usageInfoName) => UsageInfoRegistry.FindValue(usageInfoName);

        /// <summary>
        /// The value gathered under the name as text (invariant culture), or the default when there is none.
        /// </summary>
        public static string ExtractUsageInfoValueStr(string usageInfoName, string defaultValue)
        {
            var value = ExtractUsageInfoValue(usageInfoName);
            return value == null ? defaultValue : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
