using System.Diagnostics;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IUseCases;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The preparation screens' use case over the core's preparation: consent to sending information, the
    /// firewall exception, the companion application (ESP).
    /// </summary>
    public class MSetupMyPreparationUseCase : MSetupUseCaseBase, IMSetupMyPreparationUseCase
    {
        /// <summary>
        /// LCID of Simplified Chinese, whose users get the Chinese privacy pages.
        /// </summary>
        private const string ChineseLangID = "2052";

        private readonly IMyPreparationUseCase myPreparationUseCase;

        public MSetupMyPreparationUseCase(object useCase)
            : base(useCase)
        {
            // The object must implement IMyPreparationUseCase. Every member calls through this
            // field without a null check.
            this.myPreparationUseCase = useCase as IMyPreparationUseCase;
        }

        /// <summary>
        /// Installs the downloaded companion application for the target printer; Failure when it was not downloaded.
        /// </summary>
        public ViewProcessResult InstallESP()
        {
            // Without a downloaded package this returns Failure before any installer info is
            // created.
            var path = GetDownloadedAppPath(AppModelConstants.Constants?.ESP_APPID);
            if (path == null)
            {
                return ViewProcessResult.Failure;
            }

            var installer = this.myPreparationUseCase.CreateAppInstallerInfo();
            installer.AppID = AppModelConstants.Constants.ESP_APPID;
            installer.ExePath = path;
            // With no stored printer, the device ID is the empty string.
            installer.DeviceID = StoredPrinter?.DeviceID ?? string.Empty;
            installer.PrimaryLangID = LangID;
            return ToResult(this.myPreparationUseCase.InstallESP(installer));
        }

        /// <summary>
        /// Register and reset pass the same pair: this process's own executable and the configured
        /// name.
        /// </summary>
        public void RegisterFirewallUnblock() => this.myPreparationUseCase.RegisterFirewallUnblock(ExePath, AppModelConstants.Constants?.RegisterFireWallAppName);

        public void ResetFirewallUnblock() => this.myPreparationUseCase.ResetFirewallUnblock(ExePath, AppModelConstants.Constants?.RegisterFireWallAppName);

        public void SaveEULAVersion(string path) => this.myPreparationUseCase.SaveEULAVersion(path);

        public SendingInfoDetailsType GetShowSendingInformationDetailsType() =>
            this.myPreparationUseCase.IsNeedShowSendingInformationDetails() ? SendingInfoDetailsType.Confirm : SendingInfoDetailsType.NoConfirm;

        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis) =>
            this.myPreparationUseCase.SaveSendingInformationAgreement(isAgreeService, isAgreeAnalysis);

        public void SaveAskAgeResultForSendingInformation(bool isAgree) => this.myPreparationUseCase.SaveSendInfoAgreeAskAgeResult(isAgree);

        /// <summary>
        /// Opens the page of the privacy terms the send-details XML names (the Chinese one for Chinese users).
        /// </summary>
        public void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType)
        {
            // Only the last stored send-details entry is used. With none, no page is opened.
            var details = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().LastOrDefault();
            if (details == null)
            {
                return;
            }

            // This is a string comparison on the LCID. Every other language gets the worldwide
            // (_WW) pages.
            var isChinese = CommonAppModelSettings.ExeLangID == ChineseLangID;
            // Any type other than ServiceDetail or AnalysisDetail falls through to the privacy
            // policy page.
            var url = webManualType == WebManualPrivacyPolicyType.ServiceDetail ? (isChinese ? details.ServiceDetail_CN : details.ServiceDetail_WW)
                : webManualType == WebManualPrivacyPolicyType.AnalysisDetail ? (isChinese ? details.AnalysisDetail_CN : details.AnalysisDetail_WW)
                : (isChinese ? details.PrivacyPolisy_CN : details.PrivacyPolisy_WW);
            // A null or empty address opens nothing.
            if (!string.IsNullOrEmpty(url))
            {
                this.myPreparationUseCase.OpenWebManual(url);
            }
        }

        /// <summary>
        /// This is read from the running process on every use, not cached.
        /// </summary>
        private static string ExePath => Process.GetCurrentProcess().MainModule.FileName;
    }
}
