using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Facts about the machine and the runtime that the packaged app cannot read itself.
    /// </summary>
    public class RuntimeInfo : ILibraryContext
    {
        /// <summary>
        /// An unknown method name returns null.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "GetRuntimeInfo":
                    ret = this.GetRuntimeInfo();
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Values are read fresh on every call. The two Is64Bit entries differ when a 32-bit
        /// process runs on a 64-bit OS.
        /// </summary>
        private Dictionary<string, object> GetRuntimeInfo()
        {
            var info = new Dictionary<string, object>
            {
                ["OSVersion"] = Environment.OSVersion.VersionString,
                ["Is64BitOperatingSystem"] = Environment.Is64BitOperatingSystem,
                ["Is64BitProcess"] = Environment.Is64BitProcess,
                ["CLRVersion"] = Environment.Version.ToString(),
                ["MachineName"] = Environment.MachineName,
                ["UserName"] = Environment.UserName,
            };
            // Only the OS and CLR versions are logged, not the machine or user name.
            FullTrustTrace.TraceInfo($"OSVersion: {info["OSVersion"]} CLRVersion: {info["CLRVersion"]}");
            return info;
        }
    }
}
