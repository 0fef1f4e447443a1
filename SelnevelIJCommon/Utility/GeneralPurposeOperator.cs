using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Small helpers shared by every layer.
    /// </summary>
    public static partial class GeneralPurposeOperator
    {
        /// <summary>
        /// Allocates unmanaged memory of the given size, filled with zeros. Free it with Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr AllocHGlobalWithInitialize(int size)
        {
            var ptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, ptr, size);
            return ptr;
        }

        /// <summary>
        /// Reads a NUL-padded UTF-8 byte array (as native structures hold it) as a string, cut at the
        /// first NUL; null gives an empty string.
        /// </summary>
        public static string ConvertByteToStringUtf8(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            var length = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        /// <summary>
        /// Joins the values with the first delimiter; a value that is itself a list (other than a
        /// string) is joined with the next delimiter, and so on. Null values give empty strings.
        /// </summary>
        public static string JoinString(IEnumerable values, IEnumerable<string> delimiters)
        {
            var delimiter = delimiters?.FirstOrDefault() ?? string.Empty;
            var inner = delimiters?.Skip(1);
            return string.Join(delimiter, values.Cast<object>().Select(v =>
                v is IEnumerable list && !(v is string) ? JoinString(list, inner) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty));
        }
    }
}
