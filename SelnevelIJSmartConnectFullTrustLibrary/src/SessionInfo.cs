/*
 * Exposes one native query, whether the Windows session account is an administrator, through the
 * string-dispatched CallMethod entry point. The answer comes from SessionInfo.dll, is written to
 * the trace, and is returned boxed as a bool.
 */
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// packageのために切り出した実装
    /// </summary>
    public class SessionInfo : ILibraryContext
    {
        /// <summary>
        /// StudioEnhanceAppからnativelibのメソッドを呼び出す
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            // Any method name other than IsAdminAccount falls through and returns null, so callers
            // cannot tell an unknown name from a method that returns nothing.
            switch (methodName)
            {
                case "IsAdminAccount":
                    ret = this.IsAdminAccount(param);
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Windowsセッションのアカウントが管理者かを取得
        /// </summary>
        private object IsAdminAccount(object param)
        {
            // param is ignored, since the native function takes no arguments.
            bool isAdmin = NativeMethods.IsAdminAccount();
            FullTrustTrace.TraceInfo($"IsAdminAccount: {isAdmin}");
            return isAdmin;
        }

        internal static class NativeMethods
        {
            private const string _dllPath = @"..\nativelib\x64\SessionInfo.dll";

            [System.Runtime.InteropServices.DllImport(_dllPath, EntryPoint = "IsAdminAccount")]
            public static extern bool IsAdminAccount();
        }
    }
}
