namespace Selnevel.IJ.Setup.Net.Cnwwapi
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Net.Cnwwapi.Properties;

    [Serializable]
    internal class CnwwapiNicInfo : ICnwwapiNicInfo
    {
        internal CnwwapiNicInfo(NativeMethods.TagNicInfo info)
        {
            this.NicIndex = info.NicIndex;
            this.IsConnect = info.IsConnect;
            this.ConnectMode = info.ConnectMode;
            this.Description = info.Description;
            this.FriendlyName = info.FriendlyName;
            this.Ipv4DefaultGateway = info.Ipv4DefaultGateway;
        }

        public uint NicIndex { get; }
        public bool IsConnect { get; }
        public CnwwapiConnectMode ConnectMode { get; }
        public string Description { get; }
        public string FriendlyName { get; }
        public string Ipv4DefaultGateway { get; }
    }

    /// <summary>
    /// Wraps cnwwapi.dll: processes, registry, proxy credentials, firewall, printers, shortcuts and
    /// the PC's settings. Registry values of type T are DWORD (int, uint), QWORD (long, ulong) or
    /// SZ (string).
    /// </summary>
    public class CnwwapiWrapper : DllWrapperBase, ICnwwapiWrapper
    {
        public CnwwapiError CnwwapiCreateProcess(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            return NativeMethods.CNWWAPI_CreateProcess(cmdLine, currentDir, out exitCode, waitProcessTimeout, 0);
        }

        public CnwwapiError CnwwapiCreateProcessForLongTime(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            return NativeMethods.CNWWAPI_CreateProcess(cmdLine, currentDir, out exitCode, waitProcessTimeout, 1);
        }

        public CnwwapiError CnwwapiCreateProcessUserAuthority(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            return NativeMethods.CNWWAPI_CreateProcess(cmdLine, currentDir, out exitCode, waitProcessTimeout, 2);
        }

        public bool CnwwapiCreateRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            return NativeMethods.CNWWAPI_CreateRegKey(cnwwapiKey, subKey);
        }

        public bool CnwwapiIsExistsRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            return NativeMethods.CNWWAPI_IsExistsRegKey(cnwwapiKey, subKey);
        }

        public bool CnwwapiSetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, T setValue) where T : IComparable
        {
            byte[] data;
            CnwwapiRegType type;
            switch ((object)setValue)
            {
                case int value:
                    type = CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_DWORD;
                    data = BitConverter.GetBytes(value);
                    break;
                case uint value:
                    type = CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_DWORD;
                    data = BitConverter.GetBytes(value);
                    break;
                case long value:
                    type = CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_QWORD;
                    data = BitConverter.GetBytes(value);
                    break;
                case ulong value:
                    type = CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_QWORD;
                    data = BitConverter.GetBytes(value);
                    break;
                case string value:
                    type = CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_SZ;
                    data = Encoding.Unicode.GetBytes(value + "\0");
                    break;
                default:
                    return false;
            }

            return NativeMethods.CNWWAPI_SetRegValue(cnwwapiKey, subKey, entry, type, data, data.Length);
        }

        public bool CnwwapiSetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, string[] setString)
        {
            var data = Encoding.Unicode.GetBytes(string.Concat((setString ?? new string[0]).Select(s => s + "\0")) + "\0");
            return NativeMethods.CNWWAPI_SetRegValue(cnwwapiKey, subKey, entry, CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_MULTI_SZ, data, data.Length);
        }

        /// <summary>
        /// Gives false when the value is absent or its type does not fit T.
        /// </summary>
        public bool CnwwapiGetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out T getValue) where T : IComparable
        {
            getValue = default(T);
            if (!GetRegValue(cnwwapiKey, subKey, entry, out var type, out var data))
            {
                return false;
            }

            object value;
            if (type == CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_SZ && typeof(T) == typeof(string))
            {
                value = Encoding.Unicode.GetString(data).TrimEnd('\0');
            }
            else if (type == CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_DWORD && data.Length >= 4 && (typeof(T) == typeof(int) || typeof(T) == typeof(uint)))
            {
                value = typeof(T) == typeof(int) ? (object)BitConverter.ToInt32(data, 0) : BitConverter.ToUInt32(data, 0);
            }
            else if (type == CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_QWORD && data.Length >= 8 && (typeof(T) == typeof(long) || typeof(T) == typeof(ulong)))
            {
                value = typeof(T) == typeof(long) ? (object)BitConverter.ToInt64(data, 0) : BitConverter.ToUInt64(data, 0);
            }
            else
            {
                return false;
            }

            getValue = (T)value;
            return true;
        }

        public bool CnwwapiGetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out string[] getString)
        {
            getString = null;
            if (!GetRegValue(cnwwapiKey, subKey, entry, out var type, out var data) || type != CnwwapiRegType.CNWWAPI_REGTYPE_FLAG_REG_MULTI_SZ)
            {
                return false;
            }

            getString = Encoding.Unicode.GetString(data).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            return true;
        }

        public bool CnwwapiDeleteRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            return NativeMethods.CNWWAPI_DeleteRegKey(cnwwapiKey, subKey);
        }

        public bool CnwwapiSHDeleteValue(CnwwapiHkeyFlag cnwwapiKey, string subKey, string value)
        {
            return NativeMethods.CNWWAPI_SHDeleteValue(cnwwapiKey, subKey, value);
        }

        public bool CnwwapiReadProxy(string target, out string userName, out string password)
        {
            var result = NativeMethods.CNWWAPI_ReadProxy(target, out var user, out var pass);
            userName = TakeString(user);
            password = TakeString(pass);
            return result;
        }

        public bool CnwwapiWriteProxy(string target, string userName, string password)
        {
            return NativeMethods.CNWWAPI_WriteProxy(target, userName, password);
        }

        public bool CnwwapiShowUIInputProxy(IntPtr hWnd, string caption, string message, out string userName, out string password, ref bool isSave)
        {
            var result = NativeMethods.CNWWAPI_ShowUIInputProxy(hWnd, caption, message, out var user, out var pass, ref isSave);
            userName = TakeString(user);
            password = TakeString(pass);
            return result;
        }

        public bool CnwwapiDeleteProxy(string targetName)
        {
            return NativeMethods.CNWWAPI_DeleteProxy(targetName);
        }

        public bool CnwwapiAddFirewallSetting(string path, string name, CnwwapiFirewallProfile fwProfile, string description)
        {
            return NativeMethods.CNWWAPI_AddFirewallSetting(path, name, fwProfile, description);
        }

        public bool CnwwapiRemoveFirewallSetting(string path, string name)
        {
            return NativeMethods.CNWWAPI_RemoveFirewallSetting(path, name);
        }

        public bool CnwwapiGetDefaultPrinter(out string printerName)
        {
            var result = NativeMethods.CNWWAPI_GetDefaultPrinter(out var name);
            printerName = TakeString(name);
            return result;
        }

        public bool CnwwapiSetDefaultPrinter(string setPrinterName)
        {
            return NativeMethods.CNWWAPI_SetDefaultPrinter(setPrinterName);
        }

        public bool CnwwapiTestPrint(string printerName)
        {
            return NativeMethods.CNWWAPI_TestPrint(printerName);
        }

        public void CreateDirectory(string folderPath)
        {
            if (!NativeMethods.CNWWAPI_CreateDirectory(folderPath))
            {
                CrossModelHandler.TraceLog("CNWWAPI_CreateDirectory failed: " + folderPath);
            }
        }

        public bool CnwwapiIsEnableOSDefaultPrinterFuncStatus()
        {
            return NativeMethods.CNWWAPI_IsEnableOSDefaultPrinterFuncStatus();
        }

        public bool CnwwapiGetStringFromINI(string iniPath, string section, string key, out string retString)
        {
            var result = NativeMethods.CNWWAPI_GetStringFromINI(iniPath, section, key, out var value);
            retString = TakeString(value);
            return result;
        }

        public bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> nicInfo)
        {
            nicInfo = new List<ICnwwapiNicInfo>();
            int count = 0;
            if (!NativeMethods.CNWWAPI_GetAdaptersInfo(IntPtr.Zero, ref count))
            {
                return false;
            }

            var size = Marshal.SizeOf(typeof(NativeMethods.TagNicInfo));
            var buffer = GeneralPurposeOperator.AllocHGlobalWithInitialize(size * Math.Max(count, 1));
            try
            {
                if (!NativeMethods.CNWWAPI_GetAdaptersInfo(buffer, ref count))
                {
                    return false;
                }

                for (int index = 0; index < count; index++)
                {
                    nicInfo.Add(new CnwwapiNicInfo(Marshal.PtrToStructure<NativeMethods.TagNicInfo>(buffer + (size * index))));
                }

                return true;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public bool CnwwapiGetDefaultBrowserPath(out string path)
        {
            var result = NativeMethods.CNWWAPI_GetDefaultBrowserPath(out var value);
            path = TakeString(value);
            return result;
        }

        public bool CnwwapiCreateLink(string destPath, string linkURL, bool isNeedUpdate, bool isCreateDesktop)
        {
            return NativeMethods.CNWWAPI_CreateLink(destPath, linkURL, isNeedUpdate, isCreateDesktop);
        }

        /// <summary>
        /// The FILETIME as a decimal number.
        /// </summary>
        public bool CnwwapiGetSystemTimeAsFileTime(out string timeStr)
        {
            var result = NativeMethods.CNWWAPI_GetSystemTimeAsFileTime(out var fileTime);
            timeStr = result ? fileTime.ToString(CultureInfo.InvariantCulture) : null;
            return result;
        }

        public bool CnwwapiEnumPorts(out List<string> portName)
        {
            var result = NativeMethods.CNWWAPI_EnumPorts(out var names);
            portName = (TakeString(names) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            return result;
        }

        public void CreateInternetShortcut(string fullPath, string url)
        {
            if (!NativeMethods.CNWWAPI_CreateInternetShortcut(fullPath, url))
            {
                CrossModelHandler.TraceLog("CNWWAPI_CreateInternetShortcut failed: " + fullPath);
            }
        }

        public bool CnwwapiIsInternetEnabled()
        {
            return NativeMethods.CNWWAPI_IsInternetEnabled();
        }

        public bool CnwwapiIsDeniedLocationService()
        {
            return NativeMethods.CNWWAPI_IsDeniedLocationService(0);
        }

        public bool CnwwapiIsDeniedLocationServiceForOtherProcess()
        {
            return NativeMethods.CNWWAPI_IsDeniedLocationService(1);
        }

        private static bool GetRegValue(CnwwapiHkeyFlag key, string subKey, string entry, out CnwwapiRegType type, out byte[] data)
        {
            data = null;
            if (!NativeMethods.CNWWAPI_GetRegValue(key, subKey, entry, out type, out var ptr, out var size))
            {
                return false;
            }

            data = new byte[size];
            Marshal.Copy(ptr, data, 0, size);
            NativeMethods.CNWWAPI_Free(ptr);
            return true;
        }

        /// <summary>
        /// Copies a string the DLL returned and releases it; IntPtr.Zero gives null.
        /// </summary>
        private static string TakeString(IntPtr value)
        {
            if (value == IntPtr.Zero)
            {
                return null;
            }

            var str = Marshal.PtrToStringUni(value);
            NativeMethods.CNWWAPI_Free(value);
            return str;
        }
    }
}
