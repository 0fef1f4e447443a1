/*
 * Runs as a full-trust startup task that decides from a per-user registry key whether to open the
 * packaged app, and if so launches it by URI. Main first calls IsStartUpRequired, then
 * GetUSetupPrams, which reopens the same key and copies its values into the launch data. Every
 * path, including an exception, returns 0, and errors are only written to the trace.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.Foundation.Collections;
using Windows.System;
using Selnevel.IJ.SmartConnect.FullTrust.Common;

namespace SmartConnect.StartupTask
{
    static class Program
    {
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that both helpers read, each opening and closing it on
        /// its own.
        /// </summary>
        const string regPathRestart = @"SOFTWARE\SELNEVEL\SmartConnect";

        static int Main(string[] args)
        {
            try
            {
                #region 起動条件

                if (IsStartUpRequired() == false)
                {
                    // 起動不要
                    return 0;
                }
                #endregion

                #region アプリ起動
                ValueSet setupPrams = GetUSetupPrams();
                var options = new LauncherOptions();
                options.TargetApplicationPackageFamilyName = Package.Current.Id.FamilyName;
                Uri uri = new Uri("selnevel-winportalapp:/U");
                // Wait blocks until the launch request finishes, so the process stays alive until
                // then. Its bool result is ignored, and a thrown failure reaches the catch below.
                Launcher.LaunchUriAsync(uri, options, setupPrams).AsTask().Wait();
                #endregion
                return 0;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 起動条件チェック
        /// </summary>
        /// <returns></returns>
        static bool IsStartUpRequired()
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regPathRestart);
            if (rKey == null)
            {
                FullTrustTrace.TraceInfo("rKey is null");
                return false;
            }

            Object value = rKey.GetValue("StartUp");
            rKey.Close();

            // The value must be a string holding an integer: "1" gives true, while "0" or a
            // missing value gives false. Any other type or text throws, and Main's catch handles
            // it.
            bool required = (value != null && int.Parse((string)value) > 0);
            FullTrustTrace.TraceInfo($"StartUp - {required}");

            return required;
        }

        /// <summary>
        /// UWP側に渡すパラメータを返す
        /// </summary>
        /// <returns></returns>
        static ValueSet GetUSetupPrams()
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regPathRestart);
            if (rKey == null)
            {
                FullTrustTrace.TraceInfo("rKey is null");
                return null;
            }
            ValueSet valueSet = new ValueSet();
            // Each entry is keyed by the registry value name with a leading slash. A missing value
            // is stored as null rather than skipped.
            valueSet["/RESULT"] = rKey.GetValue("RESULT");
            valueSet["/EXIT"] = rKey.GetValue("EXIT");
            valueSet["/RESTART"] = rKey.GetValue("RESTART");
            valueSet["/PRTNAME"] = rKey.GetValue("PRTNAME");
            valueSet["/SERIAL"] = rKey.GetValue("SERIAL");
            valueSet["/USB"] = rKey.GetValue("USB");
            valueSet["/PRTICONNAME"] = rKey.GetValue("PRTICONNAME");
            valueSet["/ENDTYPE"] = rKey.GetValue("ENDTYPE");
            valueSet["/ISLIMITED"] = rKey.GetValue("ISLIMITED");
            valueSet["/TESTPRINT"] = rKey.GetValue("TESTPRINT");
            valueSet["/URL"] = rKey.GetValue("URL");
            valueSet["/REGISTEREDURL"] = rKey.GetValue("REGISTEREDURL");
            valueSet["/ISAFTERRESTART"] = rKey.GetValue("ISAFTERRESTART");
            rKey.Close();
            valueSet["/SKIPSETUP"] = string.Empty;          // 意味ない 起動してきたというログ用に適当な値を付けた
            return valueSet;
        }
    }
}
