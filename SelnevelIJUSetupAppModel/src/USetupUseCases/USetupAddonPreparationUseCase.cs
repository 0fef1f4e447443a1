/*
 * Forwards addon setup steps (shortcuts, start menu entries, device and connection info, EIR
 * install and execution, the end website) to the BaseMsUseCase object held by USetupUseCaseBase.
 * The constructor keeps two views of that object, one typed as the IMSetupAddonPreparationUseCase
 * interface and one as the concrete MSetupAddonPreparationUseCase class, each passed through
 * LoggerFactory.CreateAutoLogger. Almost every member calls through the interface view only when
 * it is non-null. Without it, void methods do nothing, ViewProcessResult methods return Normal and
 * bool checks return false. SaveUrlToOnlyStorage alone uses the concrete view, and EndScreen reads
 * a synchronized property instead of forwarding.
 */
using System.Diagnostics.CodeAnalysis;
//IJ Common
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.USetup.AppModel.USetupUseCases
{
    /// <summary>
    /// UsetupAddonPreparationUseCase 
    /// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public sealed class USetupAddonPreparationUseCase : USetupUseCaseBase, IUSetupAddonPreparationUseCase, IMSetupAddonPreparationUseCase
	{
        /// <summary>
        /// msUseCase
        /// </summary>
        private readonly IMSetupAddonPreparationUseCase msUseCase;
        /// <summary>
        /// msUseCaseEntity
        /// </summary>
        private readonly MSetupAddonPreparationUseCase msUseCaseEntity;

        /// <summary>
        /// USetupAddonPreparationUseCase
        /// </summary>
        public USetupAddonPreparationUseCase(object useCase, object baseMsUseCase)
            : base(useCase, baseMsUseCase)
        {
            // The 'as' cast yields null when BaseMsUseCase does not implement the interface, which
            // is why every forwarding method below checks msUseCase for null before calling it.
            this.msUseCase = this.BaseMsUseCase as IMSetupAddonPreparationUseCase;
            // The result of CreateAutoLogger replaces the cast reference, so every later call goes
            // through whatever object it returns.
            this.msUseCase = LoggerFactory.CreateAutoLogger<IMSetupAddonPreparationUseCase>(this.msUseCase);

            // A second view typed as the concrete class is kept for SaveUrlToOnlyStorage, which
            // calls CreateEndWebSiteURL on it; like the first, it is null when the cast fails.
            this.msUseCaseEntity = BaseMsUseCase as MSetupAddonPreparationUseCase;
            this.msUseCaseEntity = LoggerFactory.CreateAutoLogger<MSetupAddonPreparationUseCase>(this.msUseCaseEntity);
        }

        /// <summary>
        /// EndScreen
        /// </summary>
        public EndScreenType EndScreen
        {
            get
            {
                // SyncPropertyGet returns an object, and 'as EndScreenType?' gives null when that
                // value is null or not an EndScreenType. GetValueOrDefault then returns the enum's
                // zero value instead of throwing.
                return (this.SyncPropertyGet("EndScreen") as EndScreenType?).GetValueOrDefault();
            }
        }

        /// <summary>
        /// CreateAllShortcut
        /// </summary>
        public void CreateAllShortcut()
        {
            // With no interface view the call is skipped without error, and the other void
            // forwarders below follow the same rule.
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateAllShortcut();
            }
        }

        /// <summary>
        /// CreateConnectInfo
        /// </summary>
        public void CreateConnectInfo()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateConnectInfo();
            }
        }

        /// <summary>
        /// CreateDesktopShortcut
        /// </summary>
        public void CreateDesktopShortcut()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateDesktopShortcut();
            }
        }

        /// <summary>
        /// CreateInstalledDeviceInfo
        /// </summary>
        public void CreateInstalledDeviceInfo()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateInstalledDeviceInfo();
            }
        }

        /// <summary>
        /// CreateInstalledDeviceSerialInfo
        /// </summary>
        public void CreateInstalledDeviceSerialInfo()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateInstalledDeviceSerialInfo();
            }
        }

        /// <summary>
        /// CreateStartmenuOfAppDownload
        /// </summary>
        public void CreateStartmenuOfAppDownload()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateStartmenuOfAppDownload();
            }
        }

        /// <summary>
        /// CreateStartmenuOfLearnPrinterManual
        /// </summary>
        public void CreateStartmenuOfLearnPrinterManual()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateStartmenuOfLearnPrinterManual();
            }
        }

        /// <summary>
        /// CreateStartmenuOfManual
        /// </summary>
        public void CreateStartmenuOfManual()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.CreateStartmenuOfManual();
            }
        }

        /// <summary>
        /// executeAWI
        /// </summary>
        public ViewProcessResult ExecuteAWI()
        {
            // Without an interface view this step reports ViewProcessResult.Normal, so callers get
            // the same result as a normal run.
            return this.msUseCase != null ? this.msUseCase.ExecuteAWI() : ViewProcessResult.Normal;
        }

        /// <summary>
        /// executeEIR_SilentMode
        /// </summary>
        public ViewProcessResult ExecuteEIR_SilentMode()
        {
            // Falls back to Normal when no interface view exists, the same as ExecuteAWI.
            return this.msUseCase != null ? this.msUseCase.ExecuteEIR_SilentMode() : ViewProcessResult.Normal;
        }

        /// <summary>
        /// executeEndWebsite
        /// </summary>
        public void ExecuteEndWebsite()
        {
            if (this.msUseCase != null)
            {
                this.msUseCase.ExecuteEndWebsite();
            }
        }

        /// <summary>
        /// installEIR
        /// </summary>
        public ViewProcessResult InstallEIR()
        {
            // Falls back to Normal when no interface view exists, so the EIR install step is
            // reported as a normal result.
            return this.msUseCase != null ? this.msUseCase.InstallEIR() : ViewProcessResult.Normal;
        }

        /// <summary>
        /// IsLargeFunctionPrinter
        /// </summary>
        public bool IsLargeFunctionPrinter()
        {
            // Each bool query falls back to false when no interface view exists, so the dependent
            // optional step is not taken.
            return this.msUseCase != null ? this.msUseCase.IsLargeFunctionPrinter() : false;
        }

        /// <summary>
        /// IsNeedEIRExecute
        /// </summary>
        public bool IsNeedEIRExecute()
        {
            return this.msUseCase != null ? this.msUseCase.IsNeedEIRExecute() : false;
        }

        /// <summary>
        /// IsNeedEIRInstall
        /// </summary>
        public bool IsNeedEIRInstall()
        {
            return this.msUseCase != null ? this.msUseCase.IsNeedEIRInstall() : false;
        }        

        /// <summary>
        /// IsNeedReboot
        /// </summary>
        public bool IsNeedReboot()
        {
            return this.msUseCase != null ? this.msUseCase.IsNeedReboot() : false;
        }
        
        /// <summary>
        /// SetEndTypeToTargetPrinter
        /// </summary>
        public void SetEndTypeToTargetPrinter(string endScreenType)
        {
            if (this.msUseCase != null)
            {
                // The endScreenType string is passed on unchanged, with no check or conversion
                // here.
                this.msUseCase.SetEndTypeToTargetPrinter(endScreenType);
            }
        }

        /// <summary>
        /// SaveUrlToOnlyStorage
        /// </summary>
        public void SaveUrlToOnlyStorage()
        {
            // The null-conditional operator skips the call when the concrete view is null. The
            // redirect type is always WebManualRedirectType.OnlyStorage here, and callers cannot
            // choose another.
            this.msUseCaseEntity?.CreateEndWebSiteURL(WebManualRedirectType.OnlyStorage);
        }

    }
}
