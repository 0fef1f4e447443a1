using System.IO;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Services every layer calls: the trace log here; the analytics (GA, ALM) beside it.
    /// </summary>
    public static partial class CrossModelHandler
    {
        /// <summary>
        /// Writes a line to the trace log, with the calling file and member.
        /// </summary>
        public static void TraceLog(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "")
        {
            LoggerFactory.GetLogger()?.TraceLog($"{Path.GetFileName(filePath)} {memberName}: {message}");
        }

        /// <summary>
        /// The calling member's name.
        /// </summary>
        public static string GetCurrentMethodName([CallerMemberName] string memberName = "") => memberName;

        /// <summary>
        /// The calling source file's path.
        /// </summary>
        public static string GetCurrentFilePathName([CallerFilePath] string filePath = "") => filePath;
    }
}
