/*
 * Loads a native installer library at run time, binds its exports to delegates, and exposes each
 * export as a method that returns a CnwiimmErrorCode. LoadLibraryCnwiimm must run first, because
 * every other method checks its delegate and returns a fallback value while that delegate is null.
 * CreateInstance returns a native instance handle. That handle is then passed to the install,
 * port, mode, cancel, reboot and plug-and-play calls, and finally to DestroyInstance.
 * ExecuteAfterInstallAndCreatePort walks a native linked list and copies each node into a managed
 * CnwiimmPrinterFriendlyNameInfo. FreeLibraryCnwiimm releases the module handle that all the
 * delegates point into.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwiimm.Properties;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnwiimm
{
    public class CnwiimmWrapper : DllWrapperBase, ICnwiimmWrapper
    {
        /// <summary>
        /// Module handle shared by LoadLibraryCnwiimm, GetDelegateFromCnwiimmLib and
        /// FreeLibraryCnwiimm. It stays zero until a load succeeds.
        /// </summary>
        private IntPtr hCnwiimmLib = IntPtr.Zero;

        /// <summary>
        /// Export delegates stay null until LoadLibraryCnwiimm finds the matching export. A null
        /// delegate makes its wrapper method return a fallback instead of calling into native code.
        /// </summary>
        private NativeMethods.CNWIIMM_CreateInstance cnwiimmCreateInstance;
        private NativeMethods.CNWIIMM_DestroyInstance cnwiimmDestroyInstance;
        private NativeMethods.CNWIIMM_SetModeType cnwiimmSetModeType;
        private NativeMethods.CNWIIMM_InstallDriver cnwiimmInstallDriver;
        private NativeMethods.CNWIIMM_InstallDriverAndCheckPortType cnwiimmInstallDriverAndCheckPortType;
        private NativeMethods.CNWIIMM_CreateNetworkPort cnwiimmCreateNetworkPort;
        private NativeMethods.CNWIIMM_ExecuteAfterInstallAndCreatePort cnwiimmExecuteAfterInstallAndCreatePort;
        private NativeMethods.CNWIIMM_Cancel cnwiimmCancel;
        private NativeMethods.CNWIIMM_GetRebootInfo cnwiimmGetRebootInfo;
        private NativeMethods.CNWIIMM_GetPlugAndPlayType cnwiimmGetPlugAndPlayType;

        /// <summary>
        /// Returns false when the module fails to load or when any required export is missing.
        /// After a missing export the handle stays set, so FreeLibraryCnwiimm can still release the
        /// module. CNWIIMM_SetModeType is bound here but is not required.
        /// </summary>
        public bool LoadLibraryCnwiimm(string cnwiimmLibPath)
        {
            hCnwiimmLib = NativeMethods.LoadLibraryEx(cnwiimmLibPath, IntPtr.Zero, 0);
            if (hCnwiimmLib == IntPtr.Zero)
            {
                return false;
            }

            // GetDelegateFromCnwiimmLib returns null for an absent export, so each cast yields
            // null rather than throwing, and the check below reports the gap.
            cnwiimmCreateInstance = (NativeMethods.CNWIIMM_CreateInstance)GetDelegateFromCnwiimmLib("CNWIIMM_CreateInstance", typeof(NativeMethods.CNWIIMM_CreateInstance));
            cnwiimmDestroyInstance = (NativeMethods.CNWIIMM_DestroyInstance)GetDelegateFromCnwiimmLib("CNWIIMM_DestroyInstance", typeof(NativeMethods.CNWIIMM_DestroyInstance));
            cnwiimmSetModeType = (NativeMethods.CNWIIMM_SetModeType)GetDelegateFromCnwiimmLib("CNWIIMM_SetModeType", typeof(NativeMethods.CNWIIMM_SetModeType));
            cnwiimmInstallDriver = (NativeMethods.CNWIIMM_InstallDriver)GetDelegateFromCnwiimmLib("CNWIIMM_InstallDriver", typeof(NativeMethods.CNWIIMM_InstallDriver));
            cnwiimmInstallDriverAndCheckPortType = (NativeMethods.CNWIIMM_InstallDriverAndCheckPortType)GetDelegateFromCnwiimmLib("CNWIIMM_InstallDriverAndCheckPortType", typeof(NativeMethods.CNWIIMM_InstallDriverAndCheckPortType));
            cnwiimmCreateNetworkPort = (NativeMethods.CNWIIMM_CreateNetworkPort)GetDelegateFromCnwiimmLib("CNWIIMM_CreateNetworkPort", typeof(NativeMethods.CNWIIMM_CreateNetworkPort));
            cnwiimmExecuteAfterInstallAndCreatePort = (NativeMethods.CNWIIMM_ExecuteAfterInstallAndCreatePort)GetDelegateFromCnwiimmLib("CNWIIMM_ExecuteAfterInstallAndCreatePort", typeof(NativeMethods.CNWIIMM_ExecuteAfterInstallAndCreatePort));
            cnwiimmCancel = (NativeMethods.CNWIIMM_Cancel)GetDelegateFromCnwiimmLib("CNWIIMM_Cancel", typeof(NativeMethods.CNWIIMM_Cancel));

            cnwiimmGetRebootInfo = (NativeMethods.CNWIIMM_GetRebootInfo)GetDelegateFromCnwiimmLib("CNWIIMM_GetRebootInfo", typeof(NativeMethods.CNWIIMM_GetRebootInfo));
            cnwiimmGetPlugAndPlayType = (NativeMethods.CNWIIMM_GetPlugAndPlayType)GetDelegateFromCnwiimmLib("CNWIIMM_GetPlugAndPlayType", typeof(NativeMethods.CNWIIMM_GetPlugAndPlayType));

            // cnwiimmSetModeType is left out of this check. A library without that export still
            // loads, and SetModeType then reports Ok.
            if (cnwiimmCreateInstance == null || cnwiimmDestroyInstance == null
                || cnwiimmInstallDriver == null || cnwiimmInstallDriverAndCheckPortType == null
                || cnwiimmCreateNetworkPort == null || cnwiimmExecuteAfterInstallAndCreatePort == null
                || cnwiimmCancel == null || cnwiimmGetRebootInfo == null || cnwiimmGetPlugAndPlayType == null)
            {
                return false;
            }
            return true;
        }

        public void FreeLibraryCnwiimm()
        {
            // The guard skips the release when no module was ever loaded.
            if (hCnwiimmLib != IntPtr.Zero)
            {
                NativeMethods.FreeLibrary(hCnwiimmLib);
            }
        }


        /// <summary>
        /// Returns IntPtr.Zero when the library is not loaded. Native exceptions are logged with
        /// their full text and rethrown unchanged.
        /// </summary>
        public IntPtr CreateInstance(string drvExePath, string model, bool sendInfoAgree, bool sendGAInfoAgree, uint langId)
        {
            if (cnwiimmCreateInstance == null)
            {
                return IntPtr.Zero;
            }
            try
            {
                // string.Empty is passed as the final native almId argument, so callers cannot
                // supply it.
                return cnwiimmCreateInstance(drvExePath, model, sendInfoAgree, sendGAInfoAgree, langId, string.Empty);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CnwiimmWrapper CreateInstance Exception:{0}", ex));
                throw;
            }
        }

        public void DestroyInstance(IntPtr instance)
        {
            if (cnwiimmDestroyInstance != null)
            {
                cnwiimmDestroyInstance(instance);
            }
        }

        /// <summary>
        /// Reports Ok when the export is absent, so a caller's install flow continues as if the
        /// mode had been set.
        /// </summary>
        public CnwiimmErrorCode SetModeType(IntPtr instance, CnwiimmModeType type)
        {
            if (cnwiimmSetModeType == null)
            {
                return CnwiimmErrorCode.Ok;
            }
            int errorCode = cnwiimmSetModeType(instance, (int)type);
            // Enum.ToObject converts the raw native int without validation. A code with no named
            // member comes through as a numeric enum value rather than an exception.
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        public CnwiimmErrorCode InstallDriver(IntPtr instance)
        {
            if (cnwiimmInstallDriver == null)
            {
                return CnwiimmErrorCode.UnKnown;
            }

            // Logs the instance handle value before the native call, so a hang or crash inside the
            // driver install can be matched to an instance.
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CnwiimmWrapper InstallDriver :{0}", instance));
            int errorCode = cnwiimmInstallDriver(instance);
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        /// <summary>
        /// Per the delegate declaration, ipAddressStr and macAddressStr are marshaled as ANSI
        /// strings while hostName goes as UTF-16. type is passed as its integer value.
        /// </summary>
        public CnwiimmErrorCode InstallDriverAndCheckPortType(IntPtr instance, string ipAddressStr, string hostName, string macAddressStr, CnwiimmPortType type, bool unBlockFirewall)
        {
            if (cnwiimmInstallDriverAndCheckPortType == null)
            {
                return CnwiimmErrorCode.UnKnown;
            }

            int errorCode = cnwiimmInstallDriverAndCheckPortType(instance, ipAddressStr, hostName, macAddressStr, (int)type, unBlockFirewall);
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        public CnwiimmErrorCode CreateNetworkPort(IntPtr instance, string ipAddressStr, string hostName, string macAddressStr, CnwiimmPortType type, bool unBlockFirewall)
        {
            if (cnwiimmCreateNetworkPort == null)
            {
                return CnwiimmErrorCode.UnKnown;
            }

            int errorCode = cnwiimmCreateNetworkPort(instance, ipAddressStr, hostName, macAddressStr, (int)type, unBlockFirewall);
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        /// <summary>
        /// Runs the post-install step and collects every printer queue the native side reports.
        /// OkWithPnPWarning counts as success, so the list is still read for that code.
        /// </summary>
        public CnwiimmErrorCode ExecuteAfterInstallAndCreatePort(IntPtr instance, bool connected, out List<ICnwiimmPrinterQueueInfo> printerInfoList)
        {
            // The list is assigned before any return, so callers always receive a non-null list,
            // which is empty on every failure path.
            printerInfoList = new List<ICnwiimmPrinterQueueInfo>();
            if (cnwiimmExecuteAfterInstallAndCreatePort == null)
            {
                return CnwiimmErrorCode.UnKnown;
            }

            IntPtr infos;
            var errorCode = cnwiimmExecuteAfterInstallAndCreatePort(instance, connected, out infos);
            var code = (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
            // Any other code returns at once with an empty list, without touching infos.
            if (code != CnwiimmErrorCode.Ok && code != CnwiimmErrorCode.OkWithPnPWarning)
            {
                return code;
            }

            var printerinfoPtr = infos;
            // The walk follows PtrNext until it reaches a zero pointer. Example: native nodes A
            // then B, where B.PtrNext is zero, give a list of [A, B] in that order. A zero infos
            // pointer gives an empty list with the native code still returned.
            while (printerinfoPtr != IntPtr.Zero)
            {
                // 1 get the real struct from printerinfoPtr
                var info = Marshal.PtrToStructure<NativeMethods.TagPrinterFriendlyNameInfo>(printerinfoPtr);
                // 2 add to list
                printerInfoList.Add(ConvertCnwiimmPrinterInfo(info));
                // 3 set the printerinfoPtr=printerinfoPtr-> next
                printerinfoPtr = info.PtrNext;
            }
            return code;

        }

        public CnwiimmErrorCode Cancel(IntPtr instance)
        {
            if (cnwiimmCancel == null)
            {
                return CnwiimmErrorCode.UnKnown;
            }
            int errorCode = cnwiimmCancel(instance);
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        /// <summary>
        /// needReboot is forced to false when the export is missing, so callers never see an unset
        /// value.
        /// </summary>
        public CnwiimmErrorCode GetRebootInfo(IntPtr instance, out bool needReboot)
        {
            if (cnwiimmGetRebootInfo == null)
            {
                needReboot = false;
                return CnwiimmErrorCode.UnKnown;
            }
            int errorCode = cnwiimmGetRebootInfo(instance, out needReboot);
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        /// <summary>
        /// Returns the native plug-and-play type only when the call returns exactly Ok. Every other
        /// outcome sets NonPlugAndPlay.
        /// </summary>
        public CnwiimmErrorCode GetPlugAndPlayType(IntPtr instance, out CnwiimmPlugAndPlayType pnpType)
        {
            if (cnwiimmGetPlugAndPlayType == null)
            {
                pnpType = CnwiimmPlugAndPlayType.NonPlugAndPlay;
                return CnwiimmErrorCode.UnKnown;
            }
            int tmpType;
            var errorCode = cnwiimmGetPlugAndPlayType(instance, out tmpType);
            var code = (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
            // Unlike ExecuteAfterInstallAndCreatePort, OkWithPnPWarning is not treated as success
            // here, so it also yields NonPlugAndPlay.
            if (code != CnwiimmErrorCode.Ok)
            {
                pnpType = CnwiimmPlugAndPlayType.NonPlugAndPlay;
                return code;
            }
            pnpType = (CnwiimmPlugAndPlayType)Enum.ToObject(typeof(CnwiimmPlugAndPlayType), tmpType);
            // This re-converts the same errorCode, so the result equals code, which is Ok at this
            // point.
            return (CnwiimmErrorCode)Enum.ToObject(typeof(CnwiimmErrorCode), errorCode);
        }

        /// <summary>
        /// Resolves an export by name in hCnwiimmLib and wraps it as a delegate of the given type.
        /// A missing export returns null. Exceptions from binding are logged and rethrown, which
        /// aborts LoadLibraryCnwiimm.
        /// </summary>
        private Delegate GetDelegateFromCnwiimmLib(string method, Type type)
        {
            try
            {
                IntPtr pFunc = NativeMethods.GetProcAddress(hCnwiimmLib, method);
                if (pFunc == IntPtr.Zero)
                {
                    return null;
                }
                return Marshal.GetDelegateForFunctionPointer(pFunc, type);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CnwiimmWrapper GetDelegateFromCnwiimmLib Exception:{0}", ex));
                throw;
            }
        }

        /// <summary>
        /// Copies the three data fields into a serializable managed object. The strings were
        /// already converted to managed strings by PtrToStructure, and the native link pointer is
        /// dropped.
        /// </summary>
        private static ICnwiimmPrinterQueueInfo ConvertCnwiimmPrinterInfo(NativeMethods.TagPrinterFriendlyNameInfo info)
        {
            return new CnwiimmPrinterFriendlyNameInfo()
            {
                PrinterFriendlyName = info.PrinterFriendlyName,
                PortName = info.PortName,
                DriverVersion = info.DriverVersion
            };
        }
    }
}
