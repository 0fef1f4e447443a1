/*
 * Wraps the exports of cnmpu.dll for talking to a printer, with operations named by string and
 * dispatched through CallMethod. A caller opens a connection with a dictionary holding PrinterName
 * and gets back a boxed native handle. The caller then passes that handle to Write in a dictionary
 * under "handle" alongside a "request" string, or directly as param to Read and Close, and is
 * responsible for calling Close. GetDeviceID works on its own: it opens a separate handle with a
 * different open parameter, queries the ID and closes that handle. Most failures are traced and
 * surface as null or false rather than as exceptions.
 */
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;
using System.Management;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// usbとの通信処理
    /// </summary>
    public class Usb : ILibraryContext
    {
        /// <summary>
        /// DLLファンクション定義
        /// </summary>
        internal static class NativeMethods
        {
            // DLLファイルのパス
            private const string _dllPath = @"..\nativelib\x64\cnmpu.dll";

            /// <summary>
            /// デバイスとの接続処理。CNMPUハンドルを渡します。
            ///
            /// 以下シーン毎の引数指定
            /// 通常シーン(ステータス通信)：dwParam ＝ 0
            /// カラー補正エディタ起動時：dwParam ＝ 34
            /// カラー登録サポート：dwParam ＝ 36
            /// </summary>
            /// <param name="printerName"></param>
            /// <param name="dwParam"></param>
            /// <returns></returns>
            [DllImport(_dllPath, EntryPoint = "puOpen", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr puOpen(string printerName, int dwParam);

            /// <summary>
            /// デバイスとの切断処理
            /// </summary>
            /// <param name="puhandle"></param>
            /// <returns></returns>
            [DllImport(_dllPath, EntryPoint = "puClose", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool puClose(IntPtr puhandle);

            /// <summary>
            /// CNMPUドライバに書き込み要求命令を送信する。
            /// </summary>
            /// <param name="puhandle"></param>
            /// <param name="writeCommand"></param>
            /// <param name="dwWriteCommandSize"></param>
            /// <param name="dwRet"></param>
            /// <param name="dwTimeout"></param>
            /// <returns></returns>
            [DllImport(_dllPath, EntryPoint = "puWrite", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool puWrite(IntPtr puhandle, IntPtr writeCommand, int dwWriteCommandSize, ref int dwRet, int dwTimeout);

            /// <summary>
            /// CNMPUドライバに応答要求命令を送信する。
            /// </summary>
            /// <param name="puhandle"></param>
            /// <param name="responseCommand"></param>
            /// <param name="dwResSize"></param>
            /// <param name="dwRet"></param>
            /// <param name="dwTimeout"></param>
            /// <returns></returns>
            [DllImport(_dllPath, EntryPoint = "puRead", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool puRead(IntPtr puhandle, byte[] responseCommand, int dwResSize, ref int dwRet, int dwTimeout);

            /// <summary>
            /// デバイスIDを取得する
            /// </summary>
            /// <param name="puhandle"></param>
            /// <param name="responseCommand"></param>
            /// <param name="dwResSize"></param>
            /// <param name="dwRet"></param>
            /// <returns></returns>
            [DllImport(_dllPath, EntryPoint = "puDeviceID", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool puDeviceID(IntPtr puhandle, byte[] responseCommand, int dwResSize, ref int dwRet);
        }
        public object CallMethod(string methodName, object param = null)
        {

            object ret = null;

            // Unknown method names return null. An Open call reached through here always uses
            // dwParam 0.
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

                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// デバイスとの接続処理
        /// puOpen
        /// </summary>
        private object Open(object param, int dwParam = 0)
        {
            try
            {
                //Usb用_pfuhandle取得
                Dictionary<string, object> _param = param as Dictionary<string, object>;
                // A param that is not a dictionary leaves _param null, and the resulting
                // NullReferenceException here is caught below, which returns null.
                string printerName = _param["PrinterName"] as string;

                IntPtr _pfuhandle = NativeMethods.puOpen(printerName, dwParam);

                // A zero handle is puOpen's failure signal. The caller gets null instead of
                // IntPtr.Zero, so any non-null result can be cast straight back to IntPtr.
                if (_pfuhandle != IntPtr.Zero)
                {
                    return _pfuhandle;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// CNMPUドライバに書き込み要求命令を送信する。
        /// write処理 puWrite
        /// </summary>
        private bool Write(object param)
        {
            try
            {
                Dictionary<string, object> _param = param as Dictionary<string, object>;
                var puhandle = _param["handle"];
                var request = _param["request"];

                // The unboxing cast needs the exact IntPtr that Open returned. Anything else
                // throws InvalidCastException, which is caught below and returns false.
                IntPtr handle = (IntPtr)puhandle;
                // Encoding.ASCII replaces each non-ASCII character with '?', so the command is
                // always one byte per character.
                var command = Encoding.ASCII.GetBytes(request as string);
                // Marshal.SizeOf of a byte is 1, so the size equals command.Length (12 for a
                // 12-character request). An empty request throws IndexOutOfRangeException here,
                // which results in false.
                int writeCommandSize = Marshal.SizeOf(command[0]) * (command.Length);
                int ret = 0;

                // puWrite takes an IntPtr, so the bytes are copied into unmanaged memory, which is
                // released after the native call returns.
                IntPtr _pBuffer = Marshal.AllocHGlobal(writeCommandSize);
                Marshal.Copy(command, 0, _pBuffer, command.Length);

                FullTrustTrace.TraceInfo("command size - " + writeCommandSize.ToString());
                bool result = NativeMethods.puWrite(handle, _pBuffer, writeCommandSize, ref ret, AppConst.dwTimeout);
                Marshal.FreeHGlobal(_pBuffer);
                FullTrustTrace.TraceInfo("puWrite result - " + (result ? "true" : "false"));

                return result;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// /CNMPUドライバに応答要求命令を送信する。
        /// read処理 puRead
        /// </summary>
        private byte[] Read(object param)
        {
            try
            {
                // Unlike Write, Read takes the handle itself as param rather than a dictionary.
                IntPtr puhandle = (IntPtr)param;
                // Responses are read into a fixed 10240-byte buffer, and its full length is passed
                // as the size limit.
                byte[] response = new byte[10240];
                int writeCommandSize = Marshal.SizeOf(response[0]) * (response.Length);
                int ret = 0;

                Boolean result = NativeMethods.puRead(puhandle, response, writeCommandSize, ref ret, AppConst.dwTimeout);
                if (!result)
                {
                    FullTrustTrace.TraceError("puRead failed.");
                    return null;
                }

                // ret holds the number of bytes actually received, so a 37-byte reply yields a
                // 37-byte array. A count above 10240 makes BlockCopy throw, and the catch turns
                // that into null.
                byte[] realResponse = new byte[ret];
                System.Buffer.BlockCopy(response, 0, realResponse, 0, ret);

                return realResponse;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// デバイスIDを取得する
        /// </summary>
        private byte[] GetDeviceID(object param)
        {
            IntPtr handle = IntPtr.Zero;

            try
            {
                // The device is opened with 34 instead of the 0 used by the Open operation. param
                // must be the same PrinterName dictionary that Open expects.
                int dwParam = 34;

                object opened = Open(param, dwParam);
                // Open returns null on failure, so that case is mapped back to IntPtr.Zero before
                // the check.
                handle = opened == null ? IntPtr.Zero : (IntPtr)opened;

                if (handle == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("Open failed.");
                    return null;
                }

                // The ID is received into a fixed 1024-byte buffer, and its length is passed as
                // the limit.
                byte[] buffer = new byte[1024]; // デバイスIDを受け取るバッファ
                int bufferSize = Marshal.SizeOf(buffer[0]) * buffer.Length;
                int dwRet = 0;

                bool result = NativeMethods.puDeviceID(handle, buffer, bufferSize, ref dwRet);

                if (!result)
                {
                    FullTrustTrace.TraceError("puGetDeviceID failed.");
                    return null;
                }

                // 受信データを実際の受信サイズでトリミング
                byte[] trimmed = new byte[dwRet + 1];
                // The copy is one byte longer than dwRet and its last byte stays zero, so the ID
                // ends with a terminator; 100 received bytes give a 101-byte array.
                Buffer.BlockCopy(buffer, 0, trimmed, 0, dwRet);

                return trimmed;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return null;
            }
            finally
            {
                // Once Open has succeeded, the handle is closed on every path, including
                // puDeviceID failure and exceptions. The result of Close is not checked.
                if (handle != IntPtr.Zero)
                {
                    Close(handle);
                }
            }
        }

        /// <summary>
        /// デバイスとの切断処理
        /// </summary>
        private bool Close(object param)
        {
            // Close has no try block, so a param that is not an IntPtr throws InvalidCastException
            // out through CallMethod, unlike the other operations.
            IntPtr handle = (IntPtr)param;
            return NativeMethods.puClose(handle);
        }
    }
}
