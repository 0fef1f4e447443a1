#region

using System;
using System.ComponentModel;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

#endregion

namespace Selnevel.IJ.Setup.UseCase.MyPreparation
{
    /// <summary>
    /// this class handle My Preparation logic
    /// </summary>
    public class MyPreparationUseCase : UseCaseBase, IMyPreparationUseCase, INotifyPropertyChanged
    {
        #region Field(s)

        private readonly IAppInstallService appInstallService;

        private readonly IAppInfoRegisterService registerService;

        private readonly IAppExecuteService appExecuteService;

        private readonly IWebManualService webManualService;

        private bool isEPMasterSetupProcessing;

        #endregion Field(s)

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MyPreparationUseCase" /> class.
        /// New MyPreparationUseCase
        /// </summary>
        /// <param name="serviceList">The service list.</param>
        public MyPreparationUseCase(System.Collections.Generic.IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // Each service is wrapped in an auto-logging proxy. If the service list has no
            // matching entry, the "as" cast yields null, so the service field may be null; only
            // some members below guard with "?.".
            appInstallService = LoggerFactory.CreateAutoLogger<IAppInstallService>(ExtractService(typeof(IAppInstallService)) as IAppInstallService);
            appExecuteService = LoggerFactory.CreateAutoLogger<IAppExecuteService>(ExtractService(typeof(IAppExecuteService)) as IAppExecuteService);
            registerService = LoggerFactory.CreateAutoLogger<IAppInfoRegisterService>(ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            webManualService = LoggerFactory.CreateAutoLogger<IWebManualService>(ExtractService(typeof(IWebManualService)) as IWebManualService);
        }

        #endregion Ctor

        #region Property

        /// <summary>
        /// Indicates whether EP Master Setup is launching this time.
        /// </summary>
        public bool IsEPMasterSetupProcessing
        {
            get
            {
                return isEPMasterSetupProcessing;
            }

            set
            {
                // Raises PropertyChanged through the helper, which lets bindings react to the
                // flag.
                BindingHelper.SetProperty(ref this.isEPMasterSetupProcessing, value, this.PropertyChanged, this, nameof(IsEPMasterSetupProcessing));
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Register the registry used in firewall unblock
        /// </summary>
        /// <param name="appPath">applicaition path</param>
        /// <param name="appName">application name</param>
        /// <returns>Is registry register succeeded</returns>
        public bool RegisterFirewallUnblock(string appPath, string appName)
        {
            // Returns false instead of throwing when no register service was supplied.
            return registerService?.RegistFirewallUnblock(appPath, appName) ?? false;
        }

        /// <summary>
        /// Reset the registry used in firewall unblock
        /// </summary>
        /// <param name="appPath">Application path</param>
        /// <param name="appName">Application name</param>
        /// <returns>Is registry reset succeeded</returns>
        public bool ResetFirewallUnblock(string appPath, string appName)
        {
            // Returns false instead of throwing when no register service was supplied.
            return registerService?.UnregistFirewallUnblock(appPath, appName) ?? false;
        }

        /// <summary>
        /// Delete the app install registry sub key
        /// </summary>
        public void DeleteAppInstallRegistry()
        {
            appInstallService.DeleteAppInstallRegSubkey();
        }

        /// <summary>
        /// Save the registry the EULA version information of the current installed EULA.
        /// </summary>
        /// <param name="eulaPath">The eula path.</param>
        public void SaveEULAVersion(string eulaPath)
        {
            registerService.SetRegistryEULAVersion(eulaPath);
        }

        /// <summary>
        /// Determines whether [is need ask age for sending information] [the specified user locale].
        /// </summary>
        /// <param name="userLocale">The user locale.</param>
        /// <returns>
        ///   <c>true</c> if [is need ask age for sending information] [the specified user locale]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsNeedAskAgeForSendingInformation(string userLocale)
        {
            bool ret = false;
            // Only the exact, case-sensitive locale "KR" triggers the age question; every other
            // locale, including "kr", answers false. A null locale throws here.
            if (userLocale.Equals("KR"))
            {
                uint verifyAgeResult;
                // The stored age-verification value decides whether to ask. Only 1 counts as
                // already verified; 0, any other number, or a value the service could not read all
                // lead to asking again.
                this.registerService.GetRegistryValueSendInfoAgree(Core.Properties.SendInfoAgreeType.SENDINFO_VERIFY_AGE_OVER14, out verifyAgeResult);
                if (verifyAgeResult == 1u)
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Determines whether [is need show sending information details] [the specified user locale].
        /// </summary>
        /// <returns>
        /// The value indicates whether the app should show the agreement detail message box
        /// Detail window needed  ========> return true
        /// No  detail window needed ========> return false
        /// </returns>
        public bool IsNeedShowSendingInformationDetails()
        {
            // Only the first entry in the shared send-details storage is used. With an empty
            // storage the entry is null and the check below fails.
            var readStorage = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>();
            var sendDetailInfo = readStorage.ListAllAsReadOnly().FirstOrDefault();
            uint outResult;
            // The details window is needed only when Version parses as an unsigned integer and all
            // six WW/CN privacy, service and analysis texts are present. For example, Version "3"
            // with every text set gives true. Version "v3", a negative number, or one empty text
            // gives false.
            bool isXmlExistValidNode = uint.TryParse(sendDetailInfo?.Version, out outResult)
                               && !(string.IsNullOrEmpty(sendDetailInfo?.PrivacyPolisy_WW) ||
                                    string.IsNullOrEmpty(sendDetailInfo?.PrivacyPolisy_CN) ||
                                    string.IsNullOrEmpty(sendDetailInfo?.ServiceDetail_WW) ||
                                    string.IsNullOrEmpty(sendDetailInfo?.ServiceDetail_CN) ||
                                    string.IsNullOrEmpty(sendDetailInfo?.AnalysisDetail_WW) ||
                                    string.IsNullOrEmpty(sendDetailInfo?.AnalysisDetail_CN));
            return isXmlExistValidNode;
        }

        /// <summary>
        /// Saves the sending information agreement. (before EP installation)
        /// For save EULA agreement registry in install xml file
        /// </summary>
        /// <param name="isAgreeService">if set to <c>true</c> [is agree service].</param>
        /// <param name="isAgreeAnalysis">if set to <c>true</c> [is agree analysis].</param>
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            var readStorage = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>();
            var sendDetailInfo = readStorage.ListAllAsReadOnly().FirstOrDefault();
            // Version may be null when the storage is empty or the entry has no version; it is
            // passed through unchanged.
            string version = sendDetailInfo?.Version;
            this.registerService.SaveSendInfoAgree(version, isAgreeService, isAgreeAnalysis);
        }

        /// <summary>
        /// Set to Registry Ask Age Result
        /// </summary>
        /// <param name="isVerifyAgeOver14">if set to <c>true</c> [is verify age over14].</param>
        public void SaveSendInfoAgreeAskAgeResult(bool isVerifyAgeOver14)
        {
            var readStorage = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>();
            var sendDetailInfo = readStorage.ListAllAsReadOnly().FirstOrDefault();
            // This uses the same first-entry version lookup as SaveSendingInformationAgreement, so
            // the age result and the agreement are saved against the same version.
            string version = sendDetailInfo?.Version;
            this.registerService.SaveSendInfoAgreeAskAgeResult(version, isVerifyAgeOver14);
        }

        /// <summary>
        /// Set the Registry _Send_HKY_LOCAL_MACHINE_Info
        /// </summary>
        public void SetRegistrySendInfoAgree()
        {
            registerService.SetRegistrySendInfoAgree();
        }

        /// <summary>
        /// Install ESP
        /// </summary>
        /// <param name="installer">The installer.</param>
        /// <returns>
        /// Is succeed
        /// </returns>
        public bool InstallESP(IAppInstaller installer)
        {
            // Returns false when the install service is absent.
            return appInstallService?.InstallESP(installer) ?? false;
        }

        /// <summary>
        /// Creates the application installer information.
        /// </summary>
        /// <returns>App Installer Info</returns>
        public IAppInstaller CreateAppInstallerInfo()
        {
            // Returns null when the install service is absent, so callers must check the result
            // before passing it to InstallESP.
            return appInstallService?.CreateAppInstallerInfo();
        }

        /// <summary>
        /// Open the web manual.
        /// </summary>
        /// <param name="url">Url of the web manual.</param>
        public void OpenWebManual(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        /// <summary>
        /// Launches the setup helper.
        /// </summary>
        /// <returns>Containing Whether this operation considered successful.</returns>
        public bool LaunchSetupHelper()
        {
            // This looks up the downloaded-file entry for the setup helper only to copy its AppID.
            // If there is no such entry, AppID becomes null.
            var setupHelpFileInfo = StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().ListAllAsReadOnly().
                FirstOrDefault(i => i?.AppID == CoreConstants.SetupHelperAppID);
            // This call is not null-guarded, unlike the calls below, so a missing execute service
            // throws here before the "?." checks are reached.
            var appExeInfo = appExecuteService.CreateNSPHExecuteInfo();
            appExeInfo.AppID = setupHelpFileInfo?.AppID;
            appExeInfo.IsSuccess = appExecuteService?.LaunchSetupHelper() ?? false;
            // The run-as flag mirrors the launch result, so a failed launch is never recorded as
            // running elevated.
            appExeInfo.IsRunAs = appExeInfo.IsSuccess;

            // This is an upsert keyed by AppID: an existing execute record for the same AppID is
            // replaced, and one is added only when nothing matched. This keeps a single record per
            // AppID across repeated launches.
            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(v => v.AppID == appExeInfo.AppID, appExeInfo))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(appExeInfo);
            }

            return appExeInfo.IsSuccess;
        }

        /// <summary>
        /// Closes the setup helper.
        /// </summary>
        public void CloseSetupHelper()
        {
            appExecuteService?.CloseSetupHelper();
        }

        /// <summary>
        /// Execute EP Master Setup
        /// </summary>
        /// <returns>True if succeeded. False otherwise.</returns>
        public bool ExecuteEPMasterSetup()
        {
            // The processing flag is raised before the call and lowered after it, so bound views
            // see the change. If ExecuteEPMasterSetup throws, the flag stays true because there is
            // no finally block.
            IsEPMasterSetupProcessing = true;
            bool result = appExecuteService.ExecuteEPMasterSetup();
            IsEPMasterSetupProcessing = false;

            return result;
        }
        /// <summary>
        /// Is Exist Send Info Agree
        /// </summary>
        public bool IsExistSendInfoAgree()
        {
            return registerService.IsExistRegistrySendInfoAgree();
        }
        #endregion

        #region Interface binding

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Interface binding

    }
}
