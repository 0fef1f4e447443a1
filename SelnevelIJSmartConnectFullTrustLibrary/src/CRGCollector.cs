/*
 * Collects supply-item information for one printer, given by its friendly name, from a native
 * library and returns it as XML text. GetCRGInfo checks that the printer's port is supported,
 * initializes the library with the embedded config and starts collection with a static callback.
 * It then blocks on a static AutoResetEvent until CRGCallback reports completion or an error. The
 * callback stores the first non-empty payload in the static _xmlCRGInfo, which GetCRGInfo returns
 * after terminating the library. All instances share these static fields, and null is returned
 * whenever no data arrived.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class CRGCollector : ILibraryContext
    {
        /// <summary>
        /// Per-connection-type retry counts and intervals for toner status, passed unchanged to
        /// both CRG_UsesSupportedPort and CRG_Initialize.
        /// </summary>
        static readonly string _config = @"<?xml version=""1.0"" encoding=""utf-8"" ?>
              <config as=""collector"">
                <TonerStatus>
                  <Timeout type=""IPv4"" retry=""3"" interval=""7500""/>
                  <Timeout type = ""IPv6"" retry=""3"" interval=""7500""/>
                  <Timeout type = ""USB"" retry=""1"" interval=""60000""/>
                </TonerStatus>
              </config>";

        /// <summary>
        /// Starts unsignaled, so GetCRGInfo's WaitOne blocks until CRGCallback calls Set on a
        /// terminal result; as an auto-reset event it returns to unsignaled after releasing the one
        /// waiter.
        /// </summary>
        static AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Keeping the delegate in a static field keeps it reachable, so it is not garbage
        /// collected while native code holds a pointer to it.
        /// </summary>
        static NativeMethods.CRG_Callback _callback = CRGCallback;

        /// <summary>
        /// Written by CRGCallback on the native callback path and read back by GetCRGInfo after the
        /// wait; null means no payload was received.
        /// </summary>
        static string _xmlCRGInfo = null;
        
        /// <summary>
        /// Dispatches by name; any name other than "GetCRGInfo" returns null.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            object result = null;

            switch(methodName)
            {
                case "GetCRGInfo":
                    result = this.GetCRGInfo(param);
                    break;
            }

            return result;
        }

        private object GetCRGInfo(object param)
        {
            try
            {
                FullTrustTrace.TraceInfo("Start");

                // Cleared first so a result left by an earlier call is not returned, and so the
                // callback's empty check accepts the first payload of this call.
                _xmlCRGInfo = null;

                // A param that is not a string becomes null and is still passed to the native
                // calls.
                string friendlyName = param as string;

                if(!NativeMethods.CRG_UsesSupportedPort(friendlyName, _config))
                {
                    FullTrustTrace.TraceInfo("CRG_UsesSupportedPort: false");
                    return _xmlCRGInfo;
                }

                // An initialization failure returns before CRG_Terminate is called.
                if(NativeMethods.CRG_Initialize(_config) != CRG_Result.CRG_SUCCESS)
                {
                    FullTrustTrace.TraceError("CRG_Initialize failed");
                    return _xmlCRGInfo;
                }


                // The wait happens only when collection started successfully; WaitOne has no
                // timeout, so this thread stays blocked until the callback signals.
                CRG_Result ret = NativeMethods.CRG_Collect(friendlyName, _callback);
                if(ret == CRG_Result.CRG_SUCCESS)
                {
                    _autoResetEvent.WaitOne();
                }
                else
                {
                    FullTrustTrace.TraceError("CRG_Collect failed: " + ret.ToString());
                }

                // Reached both after the wait and after a failed collect, but not when an
                // exception skips ahead to the catch.
                NativeMethods.CRG_Terminate();
                FullTrustTrace.TraceInfo("End");
            }
            catch(Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace);
                FullTrustTrace.TraceError(e.Message);
            }

            return _xmlCRGInfo;
        }

        /// <summary>
        /// A CRG_SUCCESS_CONTINUE result with a non-null pointer carries data. Every other
        /// combination, including CONTINUE with a null pointer, ends the wait.
        /// </summary>
        private static void CRGCallback(IntPtr response, CRG_Result result)
        {
            try
            {
                if(result == CRG_Result.CRG_SUCCESS_CONTINUE && response != IntPtr.Zero)
                {
                    CRG_Response response_ = Marshal.PtrToStructure<CRG_Response>(response);

                    FullTrustTrace.TraceInfo("CRGCallback friendlyName : " + response_._friendlyName);

                    // Only the first non-empty payload is kept; later CONTINUE callbacks are
                    // traced but their data is ignored.
                    if(String.IsNullOrEmpty(_xmlCRGInfo))
                    {
                        // The byte count comes from the marshalled struct and is cast to int
                        // before the unmanaged buffer is copied into a managed array.
                        int length = (int)response_._length;
                        Byte[] data = new Byte[length];
                        Marshal.Copy(response_._data, data, 0, length);

                        // A zero length gives an empty array, so _xmlCRGInfo stays null.
                        if(data != null && data.Length > 0)
                        {
                            _xmlCRGInfo = System.Text.Encoding.UTF8.GetString(data);
                        }
                    }
                }
                else
                {
                    if(result == CRG_Result.CRG_SUCCESS_COMPLETE)
                    {
                        FullTrustTrace.TraceInfo("CRGCallback finished.");
                    }
                    else
                    {
                        FullTrustTrace.TraceError("CRGCallback failed: " + result.ToString());
                    }

                    // Releases the thread blocked in GetCRGInfo.
                    _autoResetEvent.Set();
                }
            }
            catch(Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace);
                FullTrustTrace.TraceError(e.Message);
            }

            return;
        }


        internal static class NativeMethods
        {
            const string CRGLIB = @"..\nativelib\x64\CRGCollector.dll";

            /// <summary>
            /// ThrowOnUnmappableChar makes marshalling throw instead of substituting characters
            /// when config cannot be converted to the ANSI string.
            /// </summary>
            [DllImport(CRGLIB, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CRG_Result CRG_Initialize([MarshalAs(UnmanagedType.LPStr)] string config);

            // Closes resources that have been acquired by "CRG_Initialize" API.
            [DllImport(CRGLIB, CallingConvention = CallingConvention.StdCall)]
            internal static extern CRG_Result CRG_Terminate();

            /// <summary>
            /// The friendly name is marshalled as UTF-16; the callback may run several times with
            /// CONTINUE before a final result.
            /// </summary>
            [DllImport(CRGLIB, CallingConvention = CallingConvention.StdCall)]
            internal static extern CRG_Result CRG_Collect([MarshalAs(UnmanagedType.LPWStr)] String friendlyName, CRG_Callback callback);

            // Confirms if the backend can obtain a set of supply item information via the port set to the printer driver.
            [DllImport(CRGLIB, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern bool CRG_UsesSupportedPort([MarshalAs(UnmanagedType.LPWStr)] String friendlyName, [MarshalAs(UnmanagedType.LPStr)]String config);

            // Called back when completed the collection.
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            internal delegate void CRG_Callback(IntPtr response, CRG_Result reuslt);
        }
    }
}
