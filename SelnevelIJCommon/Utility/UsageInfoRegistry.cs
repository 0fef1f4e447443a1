using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// The usage values created in this run, so that the analytics can read a value by its name.
    /// </summary>
    public static class UsageInfoRegistry
    {
        private static readonly List<WeakReference<IUsageInfo>> infos = new List<WeakReference<IUsageInfo>>();

        internal static void Add(IUsageInfo info)
        {
            lock (infos)
            {
                infos.RemoveAll(r => !r.TryGetTarget(out _));
                infos.Add(new WeakReference<IUsageInfo>(info));
            }
        }

        /// <summary>
        /// The value of the newest usage value of that name that holds one; null when none does.
        /// </summary>
        public static object FindValue(string name)
        {
            lock (infos)
            {
                return infos.Select(r => r.TryGetTarget(out var info) ? info : null)
                    .LastOrDefault(info => info != null && info.Name == name && info.Value != null)?.Value;
            }
        }
    }
}
