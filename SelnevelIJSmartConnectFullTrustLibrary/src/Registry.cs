using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Values under HKEY_CURRENT_USER, which the packaged app cannot reach itself; for example the
    /// SOFTWARE\SELNEVEL\SmartConnect values that the startup task hands back to the app. The param
    /// is a dictionary with "Key" (the subkey path), "Name" and, for SetValue, "Value".
    /// </summary>
    public class Registry : ILibraryContext
    {
        public object CallMethod(string methodName, object param = null)
        {
            try
            {
                var input = param as Dictionary<string, object>;
                string key = input["Key"] as string;
                string name = input["Name"] as string;
                switch (methodName)
                {
                    case "GetValue":
                        // null when the key or the value is absent.
                        using (RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key))
                        {
                            return rKey?.GetValue(name);
                        }
                    case "SetValue":
                        using (RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                        {
                            rKey.SetValue(name, input["Value"]);
                            return true;
                        }
                    case "DeleteValue":
                        using (RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, true))
                        {
                            rKey?.DeleteValue(name, false);
                            return true;
                        }
                }
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }
            return null;
        }
    }
}
