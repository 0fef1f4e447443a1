/*
 * Writes source-tagged trace lines to a Windows LoggingChannel and, when a log.txt already exists
 * in the app's temporary folder, appends a timestamped copy of each line to that file. The three
 * public Trace methods differ only in the level tag they pass to LogMessage. Caller-info
 * attributes let the compiler fill in member name, source path and line, so callers pass only the
 * message. The channel, file path and file flag are static and set once during type
 * initialization, so every caller shares them. Logging never throws, because both sinks swallow
 * exceptions.
 */
using System;
using System.IO;
using Windows.Foundation.Diagnostics;
using Windows.Storage;

namespace Selnevel.IJ.SmartConnect.FullTrust.Common
{
    public class FullTrustTrace: IDisposable
    {

        /// <summary>
        /// Callers should omit the three optional arguments; passing them explicitly replaces the
        /// compiler-supplied caller details.
        /// </summary>
        public static void TraceInfo(string message, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                     [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
                                     [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            LogMessage("Info", memberName, sourceFilePath, sourceLineNumber, message);
        }

        public static void TraceError(string message, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                      [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
                                      [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            LogMessage("Error", memberName, sourceFilePath, sourceLineNumber, message);
        }

        public static void TraceWarning(string message, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                        [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
                                        [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            LogMessage("Warn", memberName, sourceFilePath, sourceLineNumber, message);
        }

        private static void LogMessage(string level, string methodName, string sourceFilePath, int sourceLineNumber, string message)
        {
            try
            {
                // Skips formatting entirely when no listener has enabled the channel.
                if (_channel.IsEnabled())
                {
                    int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                    // Keeps only the file name, dropping the directory part of the compile-time
                    // path.
                    string fileName = System.IO.Path.GetFileName(sourceFilePath);
                    string fullMessage = $@"[{level}][T{threadId}] <{fileName}({sourceLineNumber}) - {methodName}>: {message}";
                    _channel.LogMessage(fullMessage);
                }

                if (_isOutputFileExisted)
                {
                    WriteLogMessage(level, methodName, sourceFilePath, sourceLineNumber, message);
                }
            }
            catch { }
        }

        #region IDisposable implement
        private bool disposed = false;
        /// <summary>
        /// The channel is static and shared by every caller, so disposing any instance closes it
        /// for all of them, while the disposed flag is tracked per instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                _channel.Dispose();
                disposed = true;
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so only the channel disposal and the flag update run.
        /// </summary>
        ~FullTrustTrace() => Dispose(false);
        #endregion

        #region IO message
        /// <summary>
        /// Static field initializers run before the static constructor body. ProviderName is a
        /// const, so referencing it above its declaration still yields its value.
        /// </summary>
        private static readonly LoggingChannel _channel = new LoggingChannel(ProviderName, null, new Guid("EA88CB38-E9FF-4E17-A496-D4CCDC08D8F9"));
        private const string ProviderName = "FullTrustTrace";
        private static readonly string _filePath;
        /// <summary>
        /// Not readonly, but assigned only in the static constructor.
        /// </summary>
        private static bool _isOutputFileExisted;

        static FullTrustTrace()
        {
            string folderPath = ApplicationData.Current.TemporaryFolder.Path;
            _filePath = Path.Combine(folderPath, "log.txt");
            // Checked once per process. Creating log.txt later does not enable file output, while
            // deleting it later lets AppendAllText create it again.
            _isOutputFileExisted = File.Exists(_filePath);
        }

        private static void WriteLogMessage(string level, string methodName, string sourceFilePath, int sourceLineNumber, string message)
        {
            try
            {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                string fileName = Path.GetFileName(sourceFilePath);
                // In a custom DateTime format "/" is the culture's date separator, and HH gives a
                // 24-hour clock.
                string currentTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                // Prefixes the local timestamp and provider name to the same layout the channel
                // uses, and ends with CRLF so each call produces one line.
                string fullMessage = $"{currentTime} {ProviderName} [{level}][T{threadId}] <{fileName}({sourceLineNumber}) - {methodName}>: {message}\r\n";
                File.AppendAllText(_filePath, fullMessage);
            }
            catch { }
        }
        #endregion
    }
}
