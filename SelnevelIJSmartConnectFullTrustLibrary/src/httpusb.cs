/*
 * Opens a printer's remote UI through a native helper, given the printer name in a dictionary
 * passed as param. CallMethod dispatches "ExecuteRemoteUI" and returns null for any other name.
 * ExecuteRemoteUI returns true whenever the native call returns, whatever integer it gives back.
 * It returns false only when an exception is thrown, such as a null or non-dictionary param, a
 * missing "PrinterName" key, or a failure to load the native library.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class httpusb : ILibraryContext
    {
        public object CallMethod(string methodName, object param = null)
        {
            object result = null;

            switch(methodName)
            {
                case "ExecuteRemoteUI":
                    result = this.ExecuteRemoteUI(param);
                    break;
            }

            return result;
        }

        private object ExecuteRemoteUI(object param)
        {
            try
            {
                FullTrustTrace.TraceInfo("ExecuteRemoteUI called.");
                Dictionary<string, object> dict = param as Dictionary<string, object>;
                string printerName = dict["PrinterName"] as string;
                FullTrustTrace.TraceInfo($"PtinerName - {printerName}");

                int ret = NativeMethods.ruiHelperExecuteRemoteUI_PrinterIconName(printerName);
                // The native return value is only traced and does not affect the true result.
                FullTrustTrace.TraceInfo($"ret - {ret}");

                return true;
            }
            catch(Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace);
                FullTrustTrace.TraceError(e.Message);
                return false;
            }
        }

        internal static class NativeMethods
        {
            const string _dllPath = @"..\nativelib\x64\cnmhttpusb.dll";

            /// <summary>
            /// CharSet.Unicode marshals the printer name as a UTF-16 string.
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int ruiHelperExecuteRemoteUI_PrinterIconName(string printerName);
        }
    }
}
