/*
 * Forwards bidirectional printer queries from a string-named call to a native 64-bit bidi library
 * and hands back the replies. CallMethod sends "SendRecv" to the private SendRecv, which unpacks a
 * parameter dictionary and asks the native side to update its printer name. It then chooses a
 * handler by schema: device ID, IVEC with a request payload, or a generic query. Each handler
 * calls CnmSendRecvBidi2, copies the native reply into managed memory, then releases it with
 * CnmFreeBidiRecvBuffer. Exceptions are logged and turned into null results instead of being
 * thrown to the caller.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class Bidi : ILibraryContext
    {
        /// <summary>
        /// Any method name other than "SendRecv" falls through the switch and returns null; param
        /// is passed on untouched.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            object result = null;

            switch (methodName)
            {
                case "SendRecv":
                    result = SendRecv(param);
                    break;
            }

            return result;
        }

        private object SendRecv(object param)
        {
            try
            {
                FullTrustTrace.TraceInfo($"SendRecv called.");

                // PrinterName, Schema and Action must be present, or indexing throws and the catch
                // returns null; a param that is not this dictionary type also ends in null.
                // RequestSize must be a boxed int when present, otherwise the cast throws.
                Dictionary<string, object> paramDictionary = param as Dictionary<string, object>;
                string printerName = paramDictionary["PrinterName"] as string;
                string schemaName = paramDictionary["Schema"] as string;
                string bidiAction = paramDictionary["Action"] as string;
                object request = (paramDictionary.ContainsKey("Request") ? paramDictionary["Request"] : null);
                int requestSize = (paramDictionary.ContainsKey("RequestSize") ? (int)paramDictionary["RequestSize"] : 0);

                FullTrustTrace.TraceInfo($"Printer Name - {printerName}");
                FullTrustTrace.TraceInfo($"Schema - {schemaName}");
                FullTrustTrace.TraceInfo($"Action - {bidiAction}");

                // Update printer name on driver side to handle scenario when driver and app are running on different systems(No need in inbox scenario but needed for SNMP scenario)
                if (false == SendRecv_UpdatePrinterName(printerName))
                {
                    // A failed name update is only logged, and the query still goes ahead with the
                    // given name.
                    FullTrustTrace.TraceWarning($"SendRecv_UpdatePrinterName - failed");
                }

                // Schema matching is exact and case-sensitive; a null schema throws and yields
                // null.
                if (schemaName.Equals(@"\Printer.DeviceInfo:IEEE1284DeviceId"))
                {
                    return SendRecv_DeviceId(printerName, schemaName, bidiAction);
                }

                if (schemaName.Equals(@"\Printer.Selnevel.IJ.Info.SendRecvIvec:Value"))
                {
                    return SendRecv_IVEC(printerName, schemaName, bidiAction, request, requestSize);
                }

                // Every other schema goes to the generic overload, which returns the raw reply
                // bytes.
                return SendRecv(printerName, schemaName, bidiAction);
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the exception message.
                FullTrustTrace.TraceError(ex.StackTrace);
            }

            return null;
        }

        private bool SendRecv_UpdatePrinterName(string printerName)
        {
            try
            {
                FullTrustTrace.TraceInfo("Start.");
                return NativeMethods.CnmUpdatePrinterName(printerName);
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// Returns a string; if the native call fails, only the driver version is returned, for
        /// example "DRVVER:3;" when GetDriverVersion gives 3.
        /// </summary>
        private object SendRecv_DeviceId(string printerName, string schemaName, string bidiAction)
        {
            try
            {
                FullTrustTrace.TraceInfo("Start.");

                int sizeOut = 0;
                IntPtr pOut = IntPtr.Zero;

                bool result = NativeMethods.CnmSendRecvBidi2(printerName, schemaName, bidiAction, 
                    0, IntPtr.Zero, ref sizeOut, out pOut, IntPtr.Zero);
                if (!result)
                {
                    FullTrustTrace.TraceError($"CnmSendRecvBidi2 failed");

                    string idInfo = ("DRVVER:");
                    uint version = WinSpool.GetDriverVersion(printerName);
                    idInfo += (version + ";");
                    return idInfo;
                }

                // The native reply is read as a NUL-terminated platform string, and trailing NULs
                // are trimmed so the appended field follows the text directly, as in
                // "MFG:X;CMD:Y;" becoming "MFG:X;CMD:Y;DRVVER:5;".
                string idINfo = System.Runtime.InteropServices.Marshal.PtrToStringAuto(pOut);
                if (idINfo != null)
                {
                    idINfo = idINfo.TrimEnd('\0');
                }

                uint driverversion = WinSpool.GetDriverVersion(printerName);
                idINfo += ("DRVVER:" + driverversion + ";");

                // Freed only after the string has been copied out; pOut must not be read after
                // this.
                NativeMethods.CnmFreeBidiRecvBuffer(pOut);

                FullTrustTrace.TraceInfo($"End. {idINfo}");
                return idINfo;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
            }

            return null;
        }

        private object SendRecv_IVEC(string printerName, string schemaName, string bidiAction, object request, int requestSize)
        {
            try
            {
                FullTrustTrace.TraceInfo("Start.");

                int sizeOut = 0;
                IntPtr pOut = IntPtr.Zero;

                // SNMP ViEC calls hangs when we use UCS2 encoding to pass string from Managed to native methods, so pass ANSI string to message passing function
                IntPtr handle = Marshal.StringToHGlobalAnsi((string)request);

                // requestSize is sent exactly as the caller supplied it and is not computed from
                // the string's length.
                bool result = NativeMethods.CnmSendRecvBidi2(printerName, schemaName, bidiAction, requestSize, handle, ref sizeOut, out pOut, IntPtr.Zero);
                // The unmanaged ANSI copy is released as soon as the call returns, whether it
                // succeeded or not, so the native side must not keep the pointer.
                Marshal.FreeHGlobal(handle);
                if (!result)
                {
                    FullTrustTrace.TraceError($"CnmSendRecvBidi2 failed");
                    return null;
                }

                // sizeOut is set by the native call and is the byte count copied; a zero size
                // gives an empty array.
                byte[] response = new byte[sizeOut];
                Marshal.Copy(pOut, response, 0, sizeOut);
                NativeMethods.CnmFreeBidiRecvBuffer(pOut);

                FullTrustTrace.TraceInfo($"End. {response.Length}");
                return response;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Same flow as the IVEC handler, but it sends no payload: a send size of 0 and a null
        /// buffer.
        /// </summary>
        private object SendRecv(string printerName, string schemaName, string bidiAction)
        {
            try
            {
                FullTrustTrace.TraceInfo("Start.");

                int sizeOut = 0;
                IntPtr pOut = IntPtr.Zero;

                bool result = NativeMethods.CnmSendRecvBidi2(printerName, schemaName, bidiAction,
                    0, IntPtr.Zero, ref sizeOut, out pOut, IntPtr.Zero);
                if (!result)
                {
                    FullTrustTrace.TraceError($"CnmSendRecvBidi2 failed");
                    return null;
                }

                byte[] response = new byte[sizeOut];
                Marshal.Copy(pOut, response, 0, sizeOut);
                NativeMethods.CnmFreeBidiRecvBuffer(pOut);

                FullTrustTrace.TraceInfo($"End. {response.Length}");
                return response;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
            }

            return null;
        }

        internal static class NativeMethods
        {
            /// <summary>
            /// All three imports bind to this relative path and use the cdecl calling convention.
            /// </summary>
            private const string _dllPath = @"..\nativelib\x64\cnmbidi64.dll";

            /// <summary>
            /// Strings are marshalled as UTF-16. The reply buffer is allocated on the native side
            /// and has to be returned through CnmFreeBidiRecvBuffer, and every caller here passes
            /// IntPtr.Zero as hUserToken.
            /// </summary>
            [DllImport(_dllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool CnmSendRecvBidi2([MarshalAs(UnmanagedType.LPWStr)] string printerName,
                [MarshalAs(UnmanagedType.LPWStr)] string schemaName,
                [MarshalAs(UnmanagedType.LPWStr)] string Action,
                int uiDataSize_Send, IntPtr sendBuffer, ref int uiDataSize_Recv, out IntPtr pbData_Recv, IntPtr hUserToken);

            [DllImport(_dllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern void CnmFreeBidiRecvBuffer(IntPtr pbData_Recv);

            [DllImport(_dllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool CnmUpdatePrinterName([MarshalAs(UnmanagedType.LPWStr)] string printerName);
        }
    }
}
