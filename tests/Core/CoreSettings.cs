using System.Collections.Generic;
using System.IO;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.Tests.Core
{
    /// <summary>The app-supplied core constants, as the app sets them before the core runs.</summary>
    internal sealed class CoreSettings : ICoreConstants
    {
        /// <summary>
        /// CoreConstants.Constants is static, so this setting holds for every test in the process.
        /// </summary>
        public static void Apply() => CoreConstants.Constants = new CoreSettings();

        public string EisFirstExeParam => "/EIS";

        public string PipeServerName => "core-tests-pipe";

        public string LogOutPath => Path.GetTempPath();

        /// <summary>
        /// Points at a file named so as not to exist; settable so a test can point it at one that
        /// does.
        /// </summary>
        public string CommunityNameStoreLocationIndicateFilePath { get; set; } = Path.Combine(Path.GetTempPath(), "no-such-community.ini");

        public int TimeoutForQueryDeviceList => 1000;

        public bool IsAdminAuth => false;

        public List<string> ClsSsid { get; } = new List<string> { "DIRECT-" };

        public List<string> CidEnd { get; } = new List<string> { "_IJ" };

        public List<int> InfraDeviceType { get; } = new List<int> { 4, 3 };

        public string EPMasterSetupAppIDForOtherLayer => "EPMS";

        public string EPMFirstExeParam => "/EPM";

        public string EPMUserNameParam => "/USER";

        public string EPMIntegrationFolderParam => "/FOLDER";
    }
}
