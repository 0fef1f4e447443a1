using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.Setup.Net.SetupHelper.Properties
{
    /// <summary>
    /// These values are the switch names on the SetupHelper.exe command line, so the helper's
    /// parser must use the same text; TimeoutForSetupHelperComm is in milliseconds, so 10000 gives
    /// the helper ten seconds to connect back to the pipe.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public static class SetupHelperConstants
    {
        /// <summary>
        /// Management者ModeのArguments名
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_ADMIN { get; } = "/ADMIN";

        /// <summary>
        /// StandardModeのArguments名
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_STANDARD { get; } = "/STANDARD";

        /// <summary>
        /// AppProcess's ProcessID
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_ID { get; } = "/ID";

        /// <summary>
        /// API's Type From
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_TYPE { get; } = "/TYPE";

        /// <summary>
        /// API's parameters
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_PARAMS { get; } = "/PARAMS";

        /// <summary>
        /// Execute API Name
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_API { get; } = "/API";

        /// <summary>
        /// Generic
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_GENERIC { get; } = "/GENERIC";

        /// <summary>
        /// LogPath
        /// </summary>
        public static string SETUP_HELPER_EXEPARAM_LOGOUTPATH { get; } = "/LOGOUTPATH";

        /// <summary>
        /// SetupHelperとの通信限界限度時間
        /// </summary>
        internal static int TimeoutForSetupHelperComm { get; } = 10000;

        /// <summary>
        /// SetupHelperの名前
        /// </summary>
        internal static readonly string SetupHelperExeName = "SetupHelper.exe";
    }
}
