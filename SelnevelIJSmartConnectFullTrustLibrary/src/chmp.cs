/*
 * Wraps a native cnmpu2 library behind a string-keyed dispatcher: CallMethod routes "Open",
 * "Close", "Write", "Read" and "GetDeviceID" to private methods that call the P/Invoke
 * declarations in NativeMethods. A caller opens first, which yields the native handle as a boxed
 * IntPtr. It then passes that handle back to Write inside a dictionary, or to Read directly, and
 * finally to Close. GetDeviceID runs the whole cycle itself. Failures are traced and returned as
 * null or 0 rather than thrown.
 */
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class Chmp : ILibraryContext
    {
        /// <param name="methodName">Native DLL 메서드명</param>
        /// <param name="param">파라메터들</param>
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "Open":
                    ret = this.Open(param);
                    break;
                case "Close":
                    ret = this.Close(param);
                    break;
                case "Write":
                    ret = this.Write(param);
                    break;
                case "Read":
                    ret = this.Read(param);
                    break;
                case "GetDeviceID":
                    ret = this.GetDeviceID(param);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Open
        /// </summary>
        private object Open(object param)
        {
            try
            {
                FullTrustTrace.TraceInfo("Open called.");
                IntPtr handle = NativeMethods.pu2Open();

                if (handle == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("pu2Open failed");
                    return null;
                }


                var pDictionary = param as Dictionary<string, object>;
                string printerName = pDictionary["PrinterName"] as string;
                string Address = pDictionary["IPAddress"] as string;
                string url = pDictionary["URL"] as string;


                FullTrustTrace.TraceInfo("PtinerName - " + printerName);
                FullTrustTrace.TraceInfo("URL - " + url);

                // The interface is always set to HTTP, whose Code is 1 in Cnmpu2InterfaceType.
                NativeMethods.pu2SetIF(handle, Cnmpu2InterfaceType.Http.Code);

                int result = NativeMethods.pu2SetPrinterName(handle, printerName);
                FullTrustTrace.TraceInfo("pu2SetPrinterName - " + result);

                // The printer name is tried first, and the IP address only when that call does not
                // report Success, so the address is ignored whenever the name is accepted. Neither
                // result stops the open: the URL is set and the handle returned either way.
                if (Cnmpu2Error.FromInt(result) != Cnmpu2Error.Success)
                {
                    result = NativeMethods.pu2SetIP(handle, Address);
                    FullTrustTrace.TraceInfo("pu2SetIP - " + result);
                }

                NativeMethods.pu2SetUrl(handle, url);

                return handle;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="param">Csharp 에서 수집한 데이터</param>
        private int Write(object param)
        {
            try
            {
                Dictionary<string, object> pDictionary = (Dictionary<string, object>)param;

                var handlePointerObject = pDictionary["handle"];
                IntPtr handle = (IntPtr)handlePointerObject;
                var message = pDictionary["request"];
                byte[] pszRequest = System.Text.Encoding.ASCII.GetBytes(message as string);

                // Marshal.SizeOf of a byte is 1, so a 20-character request gives a 20-byte
                // unmanaged buffer.
                int iBufSizeRequest = Marshal.SizeOf(pszRequest[0]) * pszRequest.Length;
                IntPtr pointerRequest = Marshal.AllocHGlobal(iBufSizeRequest);
                Marshal.Copy(pszRequest, 0, pointerRequest, pszRequest.Length);

                int result = NativeMethods.pu2Write(handle, pointerRequest, iBufSizeRequest, 0);
                // The unmanaged copy is freed as soon as pu2Write returns, so the native call must
                // be done with the pointer by then.
                Marshal.FreeHGlobal(pointerRequest);

                FullTrustTrace.TraceInfo("pu2Write result - " + result);
                return result;

            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="param">Csharp에서 전달한 변수들</param>
        private byte[] Read(object param)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    var handle = (IntPtr)param;

                    byte[] readStore = new byte[4096];
                    byte[] currentStore = new byte[0];
                    byte[] tempStore = new byte[0];
                    byte[] readBuffer = new byte[4096];


                    //헤당 부분의 구체적 내용은 CNMPU2 본문 참조
                    Cnmpu2Error result = Cnmpu2Error.Fatal;
                    int iBufSizeRecv = Marshal.SizeOf(readBuffer[0]) * readBuffer.Length;
                    IntPtr pointerRecv = Marshal.AllocHGlobal(iBufSizeRecv);
                    // Starting at 1 forces the first pass. After that the loop repeats only while
                    // a successful pu2Read sets this flag back to 1, or while the result is
                    // NoContent.
                    int iRecvableSize = 1;
                    int iNeedContinue = 0;

                    while (iRecvableSize == 1 || result == Cnmpu2Error.NoContent)
                    {
                        iRecvableSize = 0;
                        // readSize is reset to the full 4096-byte capacity on each pass, because
                        // pu2Read overwrites it and the code then uses it as the received count.
                        var readSize = iBufSizeRecv;
                        iNeedContinue = NativeMethods.pu2Read(handle, pointerRecv, ref readSize, ref iRecvableSize);
                        FullTrustTrace.TraceInfo("pu2Read result - " + iNeedContinue);
                        result = Cnmpu2Error.FromInt(iNeedContinue);
                        if (result == Cnmpu2Error.Success)
                        {
                            // Each successful chunk is appended by allocating a larger array: a
                            // 4096-byte chunk followed by a 100-byte chunk takes currentStore from
                            // 0 to 4096 to 4196 bytes. readSize must not exceed 4096, the size of
                            // readStore, for the copy below.
                            tempStore = new byte[currentStore.Length + readSize];
                            Buffer.BlockCopy(currentStore, 0, tempStore, 0, currentStore.Length);

                            Marshal.Copy(pointerRecv, readStore, 0, readSize);
                            Buffer.BlockCopy(readStore, 0, tempStore, currentStore.Length, readSize);
                            currentStore = tempStore;
                        }
                        else
                        {
                            // Clearing the flag ends the loop on any non-Success result except
                            // NoContent, which retries the read with the same buffer.
                            iRecvableSize = 0;
                        }
                    }
                    Marshal.FreeHGlobal(pointerRecv);
                    pointerRecv = IntPtr.Zero;

                    return currentStore;
                }
                catch (Exception e)
                {
                    FullTrustTrace.TraceError(e.StackTrace);
                    return null;
                }
                finally
                {
                    stream.Dispose();
                    stream.Close();
                }
            }

        }

        /// <summary>
        /// Takes the same dictionary as Open, sets master port option 1 and returns the bytes Read
        /// collects. The finally block closes any non-zero handle, including when Read returns
        /// null.
        /// </summary>
        private byte[] GetDeviceID(object param)
        {
            IntPtr Handle = IntPtr.Zero;

            try
            {

                Handle = (IntPtr)Open(param);

                if (Handle == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("failed Open");
                    return null;
                }

                NativeMethods.pu2SetMasterPortOption(Handle, 1);

                var Stream = Read(Handle);

                return Stream;

            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return null;
            }
            finally
            {
                if (Handle != IntPtr.Zero) Close(Handle);
            }
        }

        /// <summary>
        /// close
        /// </summary>
        /// <param name="param">Handle (IntPtr)</param>
        private int Close(object param)
        {
            // param must be the boxed IntPtr from Open. The pu2Close status is returned unchanged.
            IntPtr handle = (IntPtr)param;
            return NativeMethods.pu2Close(handle);
        }

        #region Nested classes

        /// <summary>
        /// All entry points use the cdecl convention, and all string arguments are marshalled as
        /// UTF-16 (LPWStr).
        /// </summary>
        internal static class NativeMethods
        {
            private const string _dllPath = "..\\nativelib\\x64\\cnmpu2.dll";

            [DllImport(_dllPath, EntryPoint = "pu2Open", CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr pu2Open();

            [DllImport(_dllPath, EntryPoint = "pu2Close", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2Close(IntPtr handle);

            [DllImport(_dllPath, EntryPoint = "pu2SetIF", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetIF(IntPtr handle, int ifType);

            [DllImport(_dllPath, EntryPoint = "pu2SetIP", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetIP(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string address);

            [DllImport(_dllPath, EntryPoint = "pu2SetPrinterName", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetPrinterName(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string printerName);

            [DllImport(_dllPath, EntryPoint = "pu2SetUrl", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetUrl(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string url);

            [DllImport(_dllPath, EntryPoint = "pu2SetTimeout", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetTimeout(IntPtr handle, int toSetting, uint second);

            [DllImport(_dllPath, EntryPoint = "pu2SetMasterPortOption", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetMasterPortOption(IntPtr handle, int optionType);

            [DllImport(_dllPath, EntryPoint = "pu2SetEventType", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetEventType(IntPtr handle, int eventType);

            [DllImport(_dllPath, EntryPoint = "pu2SetCommandType", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetCommandType(IntPtr handle, int commandType);

            [DllImport(_dllPath, EntryPoint = "pu2SetEventBufferSize", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2SetEventBufferSize(IntPtr handle, uint bufferSize);

            [DllImport(_dllPath, EntryPoint = "pu2Write", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2Write(IntPtr handle, IntPtr sendBuffer, int bufferSize, int needContinue);

            /// <summary>
            /// bufferSize and needContinue are passed by reference: Read supplies the capacity and
            /// a cleared flag, then reads back the byte count and the continue flag.
            /// </summary>
            [DllImport(_dllPath, EntryPoint = "pu2Read", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2Read(IntPtr handle, IntPtr recvBuffer, ref int bufferSize, ref int needContinue);

            [DllImport(_dllPath, EntryPoint = "pu2Send", CallingConvention = CallingConvention.Cdecl)]
            public static extern int pu2Send(IntPtr handle, IntPtr sendBuffer, int bufferSize, ref int sentSize);
        }

        #endregion
    }
}
