using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Sends a file that is already in the printer's language (for example a prepared test print)
    /// to a print queue as one raw job through the spooler.
    /// </summary>
    public class Print : ILibraryContext
    {
        /// <summary>
        /// Unicode marshals the strings as UTF-16, matching the wide entry points the Unicode
        /// imports bind to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DOC_INFO_1
        {
            public string pDocName;
            public string pOutputFile;
            public string pDatatype;
        }

        internal static class NativeMethods
        {
            private const string _dllPath = "winspool.drv";

            /// <summary>
            /// With CharSet.Unicode and no ExactSpelling, this binds to OpenPrinterW.
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

            [DllImport(_dllPath, SetLastError = true)]
            public static extern int ClosePrinter(IntPtr hPrinter);

            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int StartDocPrinter(IntPtr hPrinter, int level, ref DOC_INFO_1 pDocInfo);

            [DllImport(_dllPath, SetLastError = true)]
            public static extern bool StartPagePrinter(IntPtr hPrinter);

            [DllImport(_dllPath, SetLastError = true)]
            public static extern bool WritePrinter(IntPtr hPrinter, byte[] pBuf, int cbBuf, out int pcWritten);

            [DllImport(_dllPath, SetLastError = true)]
            public static extern bool EndPagePrinter(IntPtr hPrinter);

            [DllImport(_dllPath, SetLastError = true)]
            public static extern bool EndDocPrinter(IntPtr hPrinter);
        }

        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "PrintFile":
                    ret = this.PrintFile(param);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// True when every byte of "FilePath" went to the queue "PrinterName" as the job "DocName"
        /// (the file name when absent).
        /// </summary>
        private bool PrintFile(object param)
        {
            IntPtr hPrinter = IntPtr.Zero;
            try
            {
                var input = param as Dictionary<string, object>;
                string printerName = input["PrinterName"] as string;
                string filePath = input["FilePath"] as string;
                // The whole file is read before the printer is opened. A missing file throws and
                // returns false with no job started.
                byte[] data = File.ReadAllBytes(filePath);
                // "RAW" makes the spooler pass the bytes to the printer unchanged. A null
                // pOutputFile sends the job to the queue's port.
                var docInfo = new DOC_INFO_1
                {
                    pDocName = input.ContainsKey("DocName") ? input["DocName"] as string : Path.GetFileName(filePath),
                    pDatatype = "RAW",
                };

                // StartDocPrinter runs only if OpenPrinter succeeded, and level 1 matches
                // DOC_INFO_1. The logged code comes from whichever call failed.
                if (NativeMethods.OpenPrinter(printerName, out hPrinter, IntPtr.Zero) == 0 || NativeMethods.StartDocPrinter(hPrinter, 1, ref docInfo) == 0)
                {
                    FullTrustTrace.TraceError($"Failed to start a job on {printerName}: {Marshal.GetLastWin32Error()}");
                    return false;
                }
                int written = 0;
                // Short-circuiting skips writing and page end once an earlier step fails.
                bool result = NativeMethods.StartPagePrinter(hPrinter)
                    && NativeMethods.WritePrinter(hPrinter, data, data.Length, out written)
                    && NativeMethods.EndPagePrinter(hPrinter);
                // EndDocPrinter is called first so the job is always ended. Putting result first
                // would skip it after a failed page step. A partial write counts as failure.
                result = NativeMethods.EndDocPrinter(hPrinter) && result && written == data.Length;
                FullTrustTrace.TraceInfo($"PrintFile {filePath} to {printerName}: {written} bytes, {result}");
                return result;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }
            finally
            {
                // Runs whenever a handle was obtained, including after a failed StartDocPrinter or
                // an exception.
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }
        }
    }
}
