/*
 * Drives a two-phase printer driver install through a native library wrapper taken from the
 * injected wrapper list. InstallDriver and AfterInstallDriver both go through CreateDrvInstance,
 * which loads the library and creates one native instance on first use. That instance stays in the
 * instance field and is reused by later calls until TerminateInstallDriver destroys it and frees
 * the library. Each phase builds a fresh installer record from the caller's installer, fills in
 * the outcome and the reboot flag, and puts it in shared IDrvInstaller storage in place of
 * whatever was there. Failing native calls do not throw; they record the API name and error code
 * in the usage-info properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.CoreObjects.Installers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Defines the <see cref="DriverSetupService" />
    /// </summary>
    public class DriverSetupService : ServiceBase, IDriverSetupService
    {
        /// <summary>
        /// 32-bit CAPT DLL Path
        /// </summary>
        private const string LibPath_x86 = "LIB\\cnwiimm.dll";

        /// <summary>
        /// 64-bit CAPT DLL Path
        /// </summary>
        private const string LibPath_x64 = "LIB64\\cnwiimm6.dll";

        /// <summary>
        /// Defines the cnwiimmWrapper
        /// </summary>
        private readonly ICnwiimmWrapper cnwiimmWrapper;

        /// <summary>
        /// Defines the isSuccessLoadLibrary
        /// </summary>
        private bool isSuccessLoadLibrary;

        /// <summary>
        /// Defines the createdFriendlyName
        /// </summary>
        private readonly IUsageInfo createdFriendlyName = new UsageInfo("createdFriendlyName");

        /// <summary>
        /// Defines the instance
        /// </summary>
        private IntPtr instance = IntPtr.Zero;

        /// <summary>
        /// Gets or sets the PrinterFriendlyName
        /// </summary>
        public string PrinterFriendlyName { get; internal set; } = string.Empty;

        /// <summary>
        /// Test Log Usage
        /// </summary>
        public IUsageInfo DriverInstallerErrorApiName { get; } = new UsageInfo("DriverInstallerErrorApiName");

        /// <summary>
        /// Test Log Usage
        /// </summary>
        public IUsageInfo DriverInstallerApiErrorCode { get; } = new UsageInfo("DriverInstallerApiErrorCode");

        /// <summary>
        /// Test Log Usage
        /// </summary>
        public IUsageInfo CreatedFriendlyName { get; } = new UsageInfo("CreatedFriendlyName");

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSetupService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">The dllWrapperList<see cref="IEnumerable{object}"/></param>
        public DriverSetupService([NotNull] IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The wrapper is the first list element that implements ICnwiimmWrapper, passed
            // through the auto-logger factory; if the list holds no such element, FirstOrDefault
            // and the as cast pass null to the factory.
            this.cnwiimmWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwiimmWrapper) as ICnwiimmWrapper);
        }

        /// <summary>
        /// InstallDriver
        /// </summary>
        /// <param name="drvInstaller">drvInstaller<see cref="IDrvInstaller"/> </param>
        /// <param name="targetPrinter"><see cref="IPrinter"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool InstallDriver([NotNull] IDrvInstaller drvInstaller, [NotNull] IPrinter targetPrinter)
        {
            // The arguments are checked here even though they carry NotNull attributes, because
            // those attributes only inform analyzers and do not stop a null at run time.
            if (drvInstaller == null)
            {
                throw new ArgumentNullException(nameof(drvInstaller));
            }

            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // This creates the native instance on first use, or reuses one made by an earlier
            // call; a false return leaves shared storage untouched.
            if (!this.CreateDrvInstance(drvInstaller, targetPrinter.DeviceID))
            {
                return false;
            }

            var installer = this.CreateDrvInstallerInfo();
            if (installer == null)
            {
                return false;
            }

            // The caller's identity fields are copied so the stored record describes this run;
            // ModeType is not copied here because CreateDrvInstance already applied it to the
            // native instance.
            installer.AppID = drvInstaller.AppID;
            installer.ExePath = drvInstaller.ExePath;
            installer.LangID = drvInstaller.LangID;
            installer.IsGASendAgree = drvInstaller.IsGASendAgree;

            // The reboot query runs after the install attempt. If the query itself fails, it
            // counts as no reboot needed.
            installer.IsSuccess = this.IsSuccessInstallDriver(targetPrinter);
            installer.IsNeedReboot = this.IsNeedReboot();
            // No queue exists yet after this first phase, so the record carries an empty printer
            // name; AfterInstallDriver fills the name in from the created queue.
            installer.PrinterName = string.Empty;

            // RemoveAll followed by Add makes the shared store hold this run's record in place of
            // any record left by an earlier phase.
            StorageFactory.GetSharedInstance<IDrvInstaller>().RemoveAll();
            StorageFactory.GetSharedInstance<IDrvInstaller>().Add(installer);
            return installer.IsSuccess;
        }

        /// <summary>
        /// AfterInstallDriver
        /// </summary>
        /// <param name="drvInstaller">drvInstaller<see cref="IDrvInstaller"/> </param>
        /// <param name="targetPrinter"><see cref="IPrinter"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool AfterInstallDriver([NotNull] IDrvInstaller drvInstaller, [NotNull] IPrinter targetPrinter)
        {
            if (drvInstaller == null)
            {
                throw new ArgumentNullException(nameof(drvInstaller));
            }

            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // If TerminateInstallDriver was not called in between, this reuses the instance
            // created during InstallDriver, so both phases work on the same native session.
            if (!this.CreateDrvInstance(drvInstaller, targetPrinter.DeviceID))
            {
                return false;
            }

            var installer = this.CreateDrvInstallerInfo();
            if (installer == null)
            {
                return false;
            }

            installer.AppID = drvInstaller.AppID;
            installer.ExePath = drvInstaller.ExePath;
            installer.LangID = drvInstaller.LangID;
            installer.IsGASendAgree = drvInstaller.IsGASendAgree;

            // IsSuccessCreatePort must run before PrinterFriendlyName is read below, because it
            // clears that property and then sets it from the created queues.
            installer.IsSuccess = this.IsSuccessCreatePort(targetPrinter);
            installer.IsNeedReboot = this.IsNeedReboot();
            installer.PrinterName = this.PrinterFriendlyName;

            StorageFactory.GetSharedInstance<IDrvInstaller>().RemoveAll();
            StorageFactory.GetSharedInstance<IDrvInstaller>().Add(installer);

            return installer.IsSuccess;
        }

        /// <summary>
        /// TerminateInstallDriver
        /// </summary>
        public void TerminateInstallDriver()
        {
            // The instance is destroyed before the library that provides it is freed. Both fields
            // are reset, so a repeated call does nothing and a later phase loads the library
            // again.
            if (this.instance != IntPtr.Zero)
            {
                this.cnwiimmWrapper.DestroyInstance(this.instance);
                this.instance = IntPtr.Zero;
            }

            if (this.isSuccessLoadLibrary)
            {
                this.cnwiimmWrapper.FreeLibraryCnwiimm();
                this.isSuccessLoadLibrary = false;
            }
        }

        /// <summary>
        /// Gets a init new CapPageSetting Object
        /// </summary>
        /// <returns>The <see cref="IDrvInstaller"/></returns>
        public IDrvInstaller CreateDrvInstallerInfo()
        {
            IDrvInstaller ret = new DrvInstaller();
            if (ret == null)
            {
                return null;
            }

            return ret;
        }

        /// <summary>
        /// OpenAddPrintersAndScanners
        /// </summary>
        public void OpenAddPrintersAndScanners()
        {
            Process.Start(CoreConstants.PrintersScannersScheme);
        }

        /// <summary>
        /// IsSuccessInstallDriver
        /// </summary>
        /// <param name="targetPrinter"><see cref="IPrinter"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsSuccessInstallDriver([NotNull] IPrinter targetPrinter)
        {
            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Without an instance from CreateDrvInstance nothing can be installed; this path
            // returns false without recording an API name.
            if (this.instance == IntPtr.Zero)
            {
                return false;
            }
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "DriverSetupService InstallDriver :{0}", this.instance));

            // USB printers use the plain install call. Any other printer is handled as a network
            // printer: its IP and MAC addresses are passed with an unspecified port type.
            if (targetPrinter is IUsbPrinter)
            {
                if (!this.ConvertToBoolean(this.cnwiimmWrapper.InstallDriver(this.instance)))
                {
                    this.DriverInstallerErrorApiName.UpdateByValue("InstallDriver");
                    return false;
                }
            }
            else
            {
                var targetInfraPrinter = targetPrinter as IInfraPrinter;
                if (!this.ConvertToBoolean(this.cnwiimmWrapper.InstallDriverAndCheckPortType(this.instance, targetInfraPrinter.IPAddressStr, string.Empty, targetInfraPrinter.MacAddress, CnwiimmPortType.NoSpecified, true)))
                {
                    this.DriverInstallerErrorApiName.UpdateByValue("InstallDriverAndCheckPortType");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// IsSuccessCreatePort
        /// </summary>
        /// <param name="targetPrinter"><see cref="IPrinter"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsSuccessCreatePort([NotNull] IPrinter targetPrinter)
        {
            // The property is cleared first, so every failure path leaves an empty name rather
            // than one from an earlier call.
            this.PrinterFriendlyName = string.Empty;

            if (this.instance == IntPtr.Zero || targetPrinter == null)
            {
                return false;
            }

            // Only network printers need an explicit network port; USB printers go straight on to
            // the post-install step.
            if (targetPrinter is IInfraPrinter targetInfraPrinter)
            {
                if (!this.ConvertToBoolean(this.cnwiimmWrapper.CreateNetworkPort(this.instance, targetInfraPrinter.IPAddressStr, string.Empty, targetInfraPrinter.MacAddress, CnwiimmPortType.NoSpecified, true)))
                {
                    this.DriverInstallerErrorApiName.UpdateByValue("CreateNetworkPort");
                    return false;
                }
            }

            if (!this.ConvertToBoolean(this.cnwiimmWrapper.ExecuteAfterInstallAndCreatePort(this.instance, true, out var queueInfoList)))
            {
                this.DriverInstallerErrorApiName.UpdateByValue("ExecuteAfterInstallAndCreatePort");
                return false;
            }

            // The first queue's name is the default. For a USB printer, the first queue whose port
            // matches the printer's port name and has a non-empty name wins. For example, queues A
            // on P1 and B on P2 with USB port P2 give B; with no match, A stays.
            if (queueInfoList?.Count > 0)
            {
                this.PrinterFriendlyName = queueInfoList[0]?.PrinterFriendlyName;

                if (targetPrinter is IUsbPrinter targetUsbPrinter)
                {
                    foreach (var queueInfo in queueInfoList)
                    {
                        if (!string.IsNullOrEmpty(queueInfo?.PrinterFriendlyName) && targetUsbPrinter.PortName == queueInfo?.PortName)
                        {
                            this.PrinterFriendlyName = queueInfo.PrinterFriendlyName;
                            break;
                        }
                    }
                }
            }

            // The name is recorded even when it is empty, for example when no queue list came
            // back.
            this.CreatedFriendlyName.UpdateByValue(this.PrinterFriendlyName);
            return true;
        }

        /// <summary>
        /// CreateDrvInstance
        /// </summary>
        /// <param name="drvInstaller"><see cref="IDrvInstaller"/></param>
        /// <param name="deviceID">DeviceID<see cref="string"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool CreateDrvInstance([NotNull] IDrvInstaller drvInstaller, string deviceID)
        {
            // When an instance already exists, it is kept with the library and mode from the
            // earlier call, and this drvInstaller's path, language and mode are not applied.
            if (this.instance != IntPtr.Zero)
            {
                return true;
            }

            string dllPath;
            // The bitness of the process picks the DLL. For example, an ExePath of Setup in a
            // 64-bit process gives Setup\LIB64\cnwiimm6.dll, and in a 32-bit process
            // Setup\LIB\cnwiimm.dll.
            if (Environment.Is64BitProcess)
            {
                dllPath = Path.Combine(drvInstaller.ExePath, LibPath_x64);
            }
            else
            {
                dllPath = Path.Combine(drvInstaller.ExePath, LibPath_x86);
            }

            this.isSuccessLoadLibrary = this.cnwiimmWrapper.LoadLibraryCnwiimm(dllPath);
            if (!this.isSuccessLoadLibrary)
            {
                return false;
            }

            this.instance = this.cnwiimmWrapper.CreateInstance(drvInstaller.ExePath, deviceID, true, drvInstaller.IsGASendAgree, drvInstaller.LangID);
            // On failure the library is freed and the flag cleared, so the next call starts again
            // from loading. The error code is cleared because CreateInstance returns a handle, not
            // a code.
            if (this.instance == IntPtr.Zero)
            {
                this.cnwiimmWrapper.FreeLibraryCnwiimm();
                this.isSuccessLoadLibrary = false;
                this.DriverInstallerErrorApiName.UpdateByValue("CreateInstance");
                this.DriverInstallerApiErrorCode.UpdateByValue(string.Empty);
                return false;
            }

            // A failed mode set is recorded but not fatal; the instance is still reported as
            // ready.
            if (!this.ConvertToBoolean(this.cnwiimmWrapper.SetModeType(this.instance, drvInstaller.ModeType)))
            {
                this.DriverInstallerErrorApiName.UpdateByValue("SetModeType");
            }

            return true;
        }

        /// <summary>
        /// IsNeedReboot
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsNeedReboot()
        {
            // This uses the instance field as it is; both callers reach this point only after
            // CreateDrvInstance has succeeded.
            if (!this.ConvertToBoolean(this.cnwiimmWrapper.GetRebootInfo(this.instance, out var isNeedReboot)))
            {
                this.DriverInstallerErrorApiName.UpdateByValue("GetRebootInfo");
                return false;
            }

            return isNeedReboot;
        }

        /// <summary>
        /// ConvertToBoolean
        /// </summary>
        /// <param name="errorCode">The errorCode<see cref="CnwiimmErrorCode"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool ConvertToBoolean(CnwiimmErrorCode errorCode)
        {
            // Each non-Ok code is stored in DriverInstallerApiErrorCode, so the code of the last
            // failing call is the one left there; callers record the matching API name.
            if (errorCode == CnwiimmErrorCode.Ok)
            {
                return true;
            }

            this.DriverInstallerApiErrorCode.UpdateByValue(errorCode);
            return false;
        }
    }
}
