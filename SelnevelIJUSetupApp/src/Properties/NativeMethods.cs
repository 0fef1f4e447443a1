/*
 * Declares kernel32 calls that attach to another process's console and read the current process's
 * package full name.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Selnevel.IJ.USetup.App.Properties {
    /// <summary>
    /// NativeMethods.
    /// </summary>
    static class NativeMethods {
        // メソッドの外で宣言
        [DllImport("Kernel32.dll")]
        internal static extern bool AttachConsole( int processId );

        // パッケージ関連
        internal const long APPMODEL_ERROR_NO_PACKAGE = 0x3D54;

        /// <summary>
        /// Returns an error code, which is compared with APPMODEL_ERROR_NO_PACKAGE; the length is
        /// passed by reference so the buffer size goes in and the needed size comes back.
        /// </summary>
        [DllImport( "kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true )]
        internal static extern int GetCurrentPackageFullName( ref int packageFullNameLength, StringBuilder packageFullName );
    }
}
