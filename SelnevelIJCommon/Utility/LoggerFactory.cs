using System;
using System.IO;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// A trace log.
    /// </summary>
    public interface ILogger
    {
        void TraceLog(string message);
    }

    /// <summary>
    /// Holds the program's trace log.
    /// </summary>
    public static partial class LoggerFactory
    {
        private static ILogger logger;

        /// <summary>
        /// The trace log, or null before <see cref="InitializeLogger"/>.
        /// </summary>
        public static ILogger GetLogger() => logger;

        /// <summary>
        /// Starts the trace log in the given file; the folder is created.
        /// </summary>
        public static void InitializeLogger(string logFilePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFilePath)));
            logger = new FileLogger(logFilePath);
        }

        /// <summary>
        /// Appends timestamped lines to a file.
        /// </summary>
        private sealed class FileLogger : ILogger
        {
            private readonly object gate = new object();
            private readonly string path;

            public FileLogger(string path)
            {
                this.path = path;
            }

            public void TraceLog(string message)
            {
                lock (gate)
                {
                    try
                    {
                        File.AppendAllText(path, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [T{System.Threading.Thread.CurrentThread.ManagedThreadId}] {message}{Environment.NewLine}");
                    }
                    catch (IOException)
                    {
                        // A line that cannot be written is dropped; tracing never stops the program.
                    }
                }
            }
        }
    }
}
