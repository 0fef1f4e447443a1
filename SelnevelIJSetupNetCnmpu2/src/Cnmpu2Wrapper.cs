/*
 * Each method picks the 64-bit or 32-bit native entry point at runtime from
 * Environment.Is64BitProcess and forwards its arguments to it. Pu2Open returns an IntPtr handle,
 * and the other methods take a handle as their first argument and pass it on unchanged. Pu2Write
 * copies the UTF-8 bytes of a string into unmanaged memory for one native write. Pu2Read calls the
 * native read in chunks and decodes them into one string until the library reports no more data,
 * an error or a timeout.
 */
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnmpu2.Properties;
using System;
using Selnevel.IJ.Common.Core.ModelBase;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Properties;
using System.Threading;

namespace Selnevel.IJ.Setup.Net.Cnmpu2
{
    /// <summary>
    /// Implementation of the cnmpu2.dll API.
    /// </summary>
    public class Cnmpu2Wrapper : DllWrapperBase, ICnmpu2Wrapper
    {
        public IntPtr Pu2Open()
        {
            // The two entry-point sets load from different DLL paths (x64 or x86) and use
            // different calling conventions, so calling the wrong set would fail at load or call
            // time.
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNMPU2_pu2Open64();
            }
            else
            {
                return NativeMethods.CNMPU2_pu2Open();
            }
        }

        public Cnmpu2Error Pu2Close(IntPtr handle)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNMPU2_pu2Close64(handle);
            }
            else
            {
                return NativeMethods.CNMPU2_pu2Close(handle);
            }
        }

        public Cnmpu2Error Pu2SetIF(IntPtr handle, Cnmpu2IfType ifType)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNMPU2_pu2SetIF64(handle, ifType);
            }
            else
            {
                return NativeMethods.CNMPU2_pu2SetIF(handle, ifType);
            }
        }

        public Cnmpu2Error Pu2SetIP(IntPtr handle, string address)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNMPU2_pu2SetIP64(handle, address);
            }
            else
            {
                return NativeMethods.CNMPU2_pu2SetIP(handle, address);
            }
        }

        public Cnmpu2Error Pu2SetUrl(IntPtr handle, string url)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNMPU2_pu2SetUrl64(handle, url);
            }
            else
            {
                return NativeMethods.CNMPU2_pu2SetUrl(handle, url);
            }
        }

        /// <summary>
        /// Transfer encodes input string and calls CNMPU2_pu2Write in the cnmpu2.dll C++ library.
        /// </summary>
        public Cnmpu2Error Pu2Write(IntPtr handle, string sendString)
        {
            var buffer = Encoding.UTF8.GetBytes(sendString);
            // The byte size is 1, so size equals the UTF-8 byte count: "héllo" gives 6. An empty
            // string gives an empty array, so buffer[0] throws IndexOutOfRangeException before
            // anything is allocated.
            var size = Marshal.SizeOf(buffer[0]) * buffer.Length;
            var buffPtr = GeneralPurposeOperator.AllocHGlobalWithInitialize(size);
            try
            {
                Marshal.Copy(buffer, 0, buffPtr, buffer.Length);
                if (Environment.Is64BitProcess)
                {
                    // needContinue is False, so the whole string goes out in a single native call.
                    return NativeMethods.CNMPU2_pu2Write64(handle, buffPtr, size, Cnmpu2Bool.False);
                }
                else
                {
                    return NativeMethods.CNMPU2_pu2Write(handle, buffPtr, size, Cnmpu2Bool.False);
                }
            }
            finally
            {
                // Runs even if the native call throws, so the unmanaged buffer is released on
                // every path.
                Marshal.FreeHGlobal(buffPtr);
            }
        }

        /// <summary>
        /// Transfer decodes input ptr and calls CNMPU2_pu2Read in the cnmpu2.dll C++ library.
        /// </summary>
        public Cnmpu2Error Pu2Read(IntPtr handle, out string recvString, int timeout)
        {
            // Starts True so the loop runs at least once; after that the native read decides
            // whether another chunk follows.
            var needContinue = Cnmpu2Bool.True;
            var result = Cnmpu2Error.Ok;
            recvString = string.Empty;
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // One decoder is kept across chunks so a character split between two reads is joined.
            var decoder = Encoding.UTF8.GetDecoder();
            while (needContinue == Cnmpu2Bool.True)
            {
                var buffer = new byte[CoreConstants.PU2READ_BUFSIZE];
                // bufSize is passed by ref, and the native read overwrites it with the number of
                // bytes actually written, which Marshal.Copy then uses.
                var bufSize = Marshal.SizeOf(buffer[0]) * buffer.Length;
                var buffPtr = GeneralPurposeOperator.AllocHGlobalWithInitialize(bufSize);
                try
                {
                    if (Environment.Is64BitProcess)
                    {
                        result = NativeMethods.CNMPU2_pu2Read64(handle, buffPtr, ref bufSize, ref needContinue);
                    }
                    else
                    {
                        result = NativeMethods.CNMPU2_pu2Read(handle, buffPtr, ref bufSize, ref needContinue);
                    }
                    if (result == Cnmpu2Error.NoContent)
                    {
                        // The stopwatch covers the whole call, not each chunk. With timeout 0, the
                        // first NoContent returns TimeoutError at once.
                        if (stopwatch.ElapsedMilliseconds < timeout)
                        {
                            Thread.Sleep(CoreConstants.PU2READ_NOCONTENT_RETRY_WAIT);
                            // Reset because the native call may have cleared it, which would
                            // otherwise end the loop.
                            needContinue = Cnmpu2Bool.True;
                            continue;
                        }
                        else
                        {
                            result = Cnmpu2Error.TimeoutError;
                            break;
                        }
                    }
                    // Any other error ends the loop, and recvString keeps the text decoded so far.
                    if (result != Cnmpu2Error.Ok)
                    {
                        break;
                    }
                    Marshal.Copy(buffPtr, buffer, 0, bufSize);
                    // This is an upper bound on the character count. For example, 4 bytes can need
                    // up to 5 chars.
                    var chars = new char[Encoding.UTF8.GetMaxCharCount(bufSize)];
                    // Flush is true only on the last chunk, so incomplete trailing bytes are then
                    // emitted as replacement characters instead of being held.
                    var charCount = decoder.GetChars(buffer, 0, bufSize, chars, 0, needContinue != Cnmpu2Bool.True);
                    recvString += new string(chars, 0, charCount);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffPtr);
                }
            }
            // This is Ok only when the native read cleared needContinue after a successful chunk.
            return result;
        }
    }
}
