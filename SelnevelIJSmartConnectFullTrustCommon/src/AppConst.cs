/*
 * Holds fixed text that the program's trace and error output can use: one read-only string per
 * failure or status case, plus a save-folder path, a timeout value and a format string. Nothing
 * here runs logic, and each member is read directly through the static class.
 */
using System;
using System.Linq;

namespace Selnevel.IJ.SmartConnect.FullTrust.Common
{
    /// <summary>
    /// Members are static readonly fields rather than const, so they are set when the type is first
    /// used and callers read the value at run time instead of copying it in at compile time; for
    /// the same reason they cannot appear as switch case labels.
    /// </summary>
    public static class AppConst
    {
        #region Trace messages
        /// <summary>
        /// Fatal, UnknownIFType, OperationConflicte and UnknownOptionType share the same text, so a
        /// logged message alone does not tell these cases apart.
        /// </summary>
        public static readonly string Fatal = "Unexpected";
        public static readonly string UnknownIFType = "Unexpected";
        public static readonly string InvalidHandle = "Input handle incorrect";
        public static readonly string InvalidOperation = "Set CNMPU 2_IFTYPE_PORT 9100 in Pu 2 SetIF, in a case unfulfilled information request for divorce in pa 2 Write";
        public static readonly string InvalidIPFormat = "The IP address of the wrong format was specified";
        public static readonly string FailedToResolve = "Cannot resolve IP address from the printer-friendly name";
        public static readonly string FailedToConnect = "The Connection Object Cannot Be Found Such As The Case The Device Is In The Off State";
        public static readonly string TooMatchSession = "Cannot connect to device such as the number of simultaneous sessions connected";
        public static readonly string OperationConflicte = "Unexpected";
        public static readonly string WritingTimeout = "Write time out";
        public static readonly string ReadingTimeout = "Read time out";
        public static readonly string ConnectionAborted = "Session was disconnected";
        public static readonly string InvalidParameter = "NULL has been input into recvBuffer, bufferSize or needContinue";
        public static readonly string UnknownOptionType = "Unexpected";
        public static readonly string InsufficientBuffer = "The size of sendBuffer is missing when using CHMP's EventPort (CNMPU 2_URL_EVENT). Refer to Remarks of the Pu 2 SetEventBufferSize function.";
        public static readonly string SslFailedToValidateCertificate = "Handling certificate verification failure";
        public static readonly string UrlNotFound = "Unable to access the specified URL";
        public static readonly string Forbidden = "Unable to access the specified resource";
        public static readonly string Locked = "Printing in progress. After waiting for a while, try open () again";
        public static readonly string Offline = "The spooler is offline. Please direct to Online. In this case, there are many cases where the USB cable is not connected and unrecognized.";
        public static readonly string Bidi = "On Spooler's setting port, 2 way support support(E) is disabled. Please instruct to enable.";
        public static readonly string Installed = "The V 4 driver is allocated to the printer USB port specified with pstrPrn, and cannot exclusion control port.";
        public static readonly string Shortage = "Buffer is not enough (USB)";
        public static readonly string Insufficient = "Insufficient buffer (WSD)";
        public static readonly string Critical = "Insufficient buffer (BJNP)";
        public static readonly string Timeout = "Could not end output within dwTimeout. If this error continues, the new Write data cannot be replaced.";
        /// <summary>
        /// Result and Response hold only their own names, unlike the sentence-length messages
        /// above.
        /// </summary>
        public static readonly string Result = "Result";
        public static readonly string Response = "Response";
        /// <summary>
        /// Verbatim string, so the backslash is a literal path separator; the path has no root and
        /// resolves relative to whatever folder it is combined with.
        /// </summary>
        public static readonly string DirectorySave = @"Selnevel\IJScanLib";
        public static readonly Int32 dwTimeout = 1000;
        /// <summary>
        /// As a .NET custom numeric format, "000" pads to at least three digits, e.g. 7 formats as
        /// 007 while 1234 stays 1234.
        /// </summary>
        public static readonly string FORMAT_FILE = "000";
        #endregion
    }
}
