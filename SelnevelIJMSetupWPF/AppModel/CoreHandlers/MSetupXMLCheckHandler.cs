using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// The setup's rules for the online catalogue: the apps it needs and ignores, its language and this PC's
    /// system.
    /// </summary>
    public class MSetupXMLCheckHandler : IXMLCheckHandler
    {
        private readonly List<string> requiredAppIDs;
        private readonly List<string> ignoreAppIDs;
        private readonly string langID;
        private readonly string osName;

        /// <param name="requiredAppIDs">The apps the setup needs.</param>
        /// <param name="ignoreAppIDs">The apps it does not take.</param>
        /// <param name="langID">The user's language (catalogue LangID).</param>
        /// <param name="osName">This PC's system as the catalogue names it (e.g. Windows10); null: this PC's.</param>
        public MSetupXMLCheckHandler(IEnumerable<string> requiredAppIDs, IEnumerable<string> ignoreAppIDs, string langID, string osName = null)
        {
            this.requiredAppIDs = requiredAppIDs?.ToList() ?? new List<string>();
            this.ignoreAppIDs = ignoreAppIDs?.ToList() ?? new List<string>();
            this.langID = langID;
            this.osName = osName ?? CurrentOSName();
        }

        public bool IsRequiredApp(string appID) => this.requiredAppIDs.Contains(appID);

        public bool IsIgnoreApp(string appID) => this.ignoreAppIDs.Contains(appID);

        public bool IsTargetLangApp(string langID) => string.Equals(langID, this.langID, StringComparison.OrdinalIgnoreCase);

        public bool IsSupportOS(List<string> supportedOSInfo)
        {
            return supportedOSInfo?.Any(os => string.Equals(os?.Trim(), this.osName, StringComparison.OrdinalIgnoreCase)) == true;
        }

        /// <summary>
        /// Windows10 or Windows11 (build 22000 on), from the version Windows gives whatever the program's manifest
        /// (ntdll's RtlGetVersion; Environment.OSVersion tells a program without a manifest 6.2 on Windows 10 and 11).
        /// </summary>
        private static string CurrentOSName()
        {
            var os = WindowsVersion();
            if (os == null)
            {
                return null;
            }

            return os.Value.Major >= 10 && os.Value.Build >= 22000 ? "Windows11" : "Windows" + os.Value.Major;
        }

        /// <summary>The version Windows gives whatever the program's manifest (ntdll's RtlGetVersion); null when it fails.</summary>
        internal static OSVersionInfo? WindowsVersion()
        {
            var os = new OSVersionInfo { Size = Marshal.SizeOf(typeof(OSVersionInfo)) };
            return RtlGetVersion(ref os) == 0 ? os : (OSVersionInfo?)null;
        }

        [DllImport("ntdll.dll")]
        private static extern int RtlGetVersion(ref OSVersionInfo versionInfo);

        /// <summary>RTL_OSVERSIONINFOW.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct OSVersionInfo
        {
            public int Size;
            public int Major;
            public int Minor;
            public int Build;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CSDVersion;
        }
    }
}
